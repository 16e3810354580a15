// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): a step of the build chain.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
	public interface IBuilderStrategy
	{
		object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild);
	}

	/// <summary>
	/// Base for strategies: the default hands the object on to the next strategy of the chain.
	/// </summary>
	public abstract class BuilderStrategy : IBuilderStrategy
	{
		public virtual object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			IBuilderStrategy next = context.GetNextInChain(this);
			return next == null ? existing : next.BuildUp(context, typeToBuild, existing, idToBuild);
		}
	}
}
