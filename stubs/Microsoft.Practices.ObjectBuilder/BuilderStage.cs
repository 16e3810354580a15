// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the stages a strategy is added to.
namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>
	/// Strategies run stage by stage, in this order.
	/// </summary>
	public enum BuilderStage
	{
		PreCreation,
		Creation,
		Initialization,
		PostInitialization
	}
}
