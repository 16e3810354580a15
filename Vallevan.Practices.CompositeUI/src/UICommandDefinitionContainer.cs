using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// The command definitions of a work item; their commands are that work item's own.
	/// </summary>
	public class UICommandDefinitionContainer : IEnumerable<UICommandDefinition>
	{
		private WorkItem m_WorkItem;
		private List<UICommandDefinition> m_Definitions = new List<UICommandDefinition>();

		public UICommandDefinitionContainer(WorkItem workItem)
		{
			m_WorkItem = workItem;
		}

		public WorkItem WorkItem
		{
			get { return m_WorkItem; }
		}

		public void Add(params UICommandDefinition[] definitions)
		{
			m_Definitions.AddRange(definitions);
		}

		public void Add(IEnumerable<UICommandDefinition> definitions)
		{
			m_Definitions.AddRange(definitions);
		}

		/// <summary>
		/// The command of the work item itself, made when it has none, never one of a parent.
		/// </summary>
		public Command GetCommand(string id)
		{
			return GetLocalCommand(m_WorkItem, id);
		}

		public static Command GetLocalCommand(WorkItem workItem, string id)
		{
			Command command = workItem.Commands.Get(id);
			return command ?? workItem.Commands.AddNew<Command>(id);
		}

		public IEnumerator<UICommandDefinition> GetEnumerator()
		{
			return m_Definitions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
