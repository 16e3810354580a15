// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the base of the
// controllers, which reach their work item and its state.
namespace Microsoft.Practices.CompositeUI
{
	public class Controller
	{
		private WorkItem m_WorkItem;

		[ServiceDependency]
		public WorkItem WorkItem
		{
			get { return m_WorkItem; }
			set { m_WorkItem = value; }
		}

		public State State
		{
			get { return m_WorkItem.State; }
		}
	}
}
