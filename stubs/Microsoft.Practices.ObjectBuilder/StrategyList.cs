// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the strategies of a builder, by stage.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
	public class StrategyList
	{
		private SortedDictionary<BuilderStage, List<IBuilderStrategy>> m_Stages = new SortedDictionary<BuilderStage, List<IBuilderStrategy>>();

		public void Add(IBuilderStrategy strategy, BuilderStage stage)
		{
			List<IBuilderStrategy> list;
			if (!m_Stages.TryGetValue(stage, out list))
			{
				list = new List<IBuilderStrategy>();
				m_Stages.Add(stage, list);
			}
			list.Add(strategy);
		}

		public void AddNew<TStrategy>(BuilderStage stage) where TStrategy : IBuilderStrategy, new()
		{
			Add(new TStrategy(), stage);
		}

		/// <summary>
		/// The strategies in stage order, and in the order they were added within a stage.
		/// </summary>
		public IList<IBuilderStrategy> MakeStrategyChain()
		{
			List<IBuilderStrategy> chain = new List<IBuilderStrategy>();
			foreach (List<IBuilderStrategy> list in m_Stages.Values)
			{
				chain.AddRange(list);
			}
			return chain;
		}
	}
}
