using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;

namespace Vallevan.Practices.CompositeUI.Commands
{
	/// <summary>
	/// Keeps [CommandHandler] methods on the commands of the work item the object is built in: a
	/// handler that the block's strategy put on a parent work item's command of the same name (a
	/// list's "Insert" when a form has one too) is moved to the work item's own command.
	/// </summary>
	public class LocalCommandStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			WorkItem workItem = context.Locator.Get(typeof(WorkItem)) as WorkItem;
			if (existing != null && workItem != null)
			{
				foreach (KeyValuePair<string, EventHandler> handler in CommandStrategy.GetHandlers(existing))
				{
					Command local = UICommandDefinitionContainer.GetLocalCommand(workItem, handler.Key);
					for (WorkItem parent = workItem.Parent; parent != null; parent = parent.Parent)
					{
						Command inherited = parent.Commands.Get(handler.Key);
						if (inherited != null && inherited != local)
						{
							inherited.ExecuteAction -= handler.Value;
							local.ExecuteAction -= handler.Value;
							local.ExecuteAction += handler.Value;
							break;
						}
					}
				}
			}
			return base.BuildUp(context, typeToBuild, existing, idToBuild);
		}
	}
}
