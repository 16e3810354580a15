// Stands in for the .NET Framework designer-action (smart tag) classes of System.Design that the web
// forms designers above expose. Mono 6.8 has its own, but a project that takes these designers cannot
// see System.Design's (its web forms designer classes have the same names), so they are carried here
// with only what the data source designer (064) and its host use.
using System.Collections.ObjectModel;
using System.Reflection;

namespace System.ComponentModel.Design
{
	public class DesignerActionList
	{
		private IComponent m_Component;

		public DesignerActionList(IComponent component)
		{
			m_Component = component;
		}

		public IComponent Component
		{
			get { return m_Component; }
		}

		public virtual DesignerActionItemCollection GetSortedActionItems()
		{
			return new DesignerActionItemCollection();
		}
	}

	/// <summary>
	/// A smart-tag entry that calls a method of its action list.
	/// </summary>
	public class DesignerActionMethodItem
	{
		private DesignerActionList m_ActionList;
		private string m_MemberName;
		private string m_DisplayName;

		public DesignerActionMethodItem(DesignerActionList actionList, string memberName, string displayName)
		{
			m_ActionList = actionList;
			m_MemberName = memberName;
			m_DisplayName = displayName;
		}

		public string MemberName
		{
			get { return m_MemberName; }
		}

		public string DisplayName
		{
			get { return m_DisplayName; }
		}

		/// <summary>
		/// Calls the list's parameterless method of that name, as a click on the entry does.
		/// </summary>
		public virtual void Invoke()
		{
			m_ActionList.GetType().GetMethod(m_MemberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(m_ActionList, null);
		}
	}

	public class DesignerActionItemCollection : Collection<DesignerActionMethodItem>
	{
	}

	public class DesignerActionListCollection : Collection<DesignerActionList>
	{
	}
}
