// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the state one build runs with.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>
	/// Unlike ObjectBuilder's IBuilderContext, this one has no Policies list for per-build
	/// policies.
	/// </summary>
	public interface IBuilderContext
	{
		IBuilderStrategy HeadOfChain { get; }
		IReadWriteLocator Locator { get; }
		IBuilderStrategy GetNextInChain(IBuilderStrategy currentStrategy);
	}

	public class BuilderContext : IBuilderContext
	{
		private IList<IBuilderStrategy> m_Chain;
		private IReadWriteLocator m_Locator;

		public BuilderContext(IList<IBuilderStrategy> chain, IReadWriteLocator locator)
		{
			m_Chain = chain;
			m_Locator = locator ?? new Locator();
		}

		public IBuilderStrategy HeadOfChain
		{
			get { return m_Chain.Count == 0 ? null : m_Chain[0]; }
		}

		public IReadWriteLocator Locator
		{
			get { return m_Locator; }
		}

		public IBuilderStrategy GetNextInChain(IBuilderStrategy currentStrategy)
		{
			int index = m_Chain.IndexOf(currentStrategy);
			return index < 0 || index + 1 >= m_Chain.Count ? null : m_Chain[index + 1];
		}
	}
}
