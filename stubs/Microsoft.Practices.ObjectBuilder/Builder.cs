// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): runs the strategy chain over a type.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
	public class Builder
	{
		private StrategyList m_Strategies = new StrategyList();

		public Builder()
		{
			// ObjectBuilder's own Builder also adds singleton, reflection and other strategies.
			m_Strategies.AddNew<CreationStrategy>(BuilderStage.Creation);
			m_Strategies.AddNew<PropertySetterStrategy>(BuilderStage.Initialization);
		}

		public StrategyList Strategies
		{
			get { return m_Strategies; }
		}

		public object BuildUp(IReadWriteLocator locator, Type typeToBuild, string idToBuild, object existing)
		{
			IBuilderContext context = new BuilderContext(m_Strategies.MakeStrategyChain(), locator);
			return context.HeadOfChain.BuildUp(context, typeToBuild, existing, idToBuild);
		}
	}
}
