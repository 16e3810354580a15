using Microsoft.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI
{
	public static class WinFormUtil
	{
		/// <summary>
		/// The deepest active work item under the given one (itself when active and none below is);
		/// null when none is active.
		/// </summary>
		public static WorkItem GetActiveWorkItem(WorkItem workItem)
		{
			foreach (WorkItem child in workItem.WorkItems)
			{
				WorkItem active = GetActiveWorkItem(child);
				if (active != null)
					return active;
			}
			return workItem.Status == WorkItemStatus.Active ? workItem : null;
		}
	}
}
