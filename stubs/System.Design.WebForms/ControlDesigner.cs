// Stands in for the .NET Framework web forms designer classes that Mono 6.8's System.Design leaves
// unimplemented (their constructors throw NotImplementedException): ControlDesigner, the designer of a
// web control, with what the data source designer (064) and its host use.
using System.ComponentModel;
using System.ComponentModel.Design;

namespace System.Web.UI.Design
{
	/// <summary>
	/// A change made inside InvokeTransactedChange; true keeps it.
	/// </summary>
	public delegate bool TransactedChangeCallback(object context);

	public class ControlDesigner : IDesigner
	{
		private IComponent m_Component;

		public IComponent Component
		{
			get { return m_Component; }
		}

		public virtual void Initialize(IComponent component)
		{
			m_Component = component;
		}

		/// <summary>
		/// The designer's smart-tag lists: a new collection on every get, which derived designers add to.
		/// </summary>
		public virtual DesignerActionListCollection ActionLists
		{
			get { return new DesignerActionListCollection(); }
		}

		public virtual DesignerVerbCollection Verbs
		{
			get { return new DesignerVerbCollection(); }
		}

		public virtual void DoDefaultAction()
		{
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Runs the callback inside a transaction of the component's designer host: the component change
		/// service hears that the component is changing; true tells that it changed and commits, false
		/// (or an exception) cancels.
		/// </summary>
		public static void InvokeTransactedChange(IComponent component, TransactedChangeCallback callback, object context, string description)
		{
			IDesignerHost host = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
			IComponentChangeService changes = (IComponentChangeService)component.Site.GetService(typeof(IComponentChangeService));
			DesignerTransaction transaction = host.CreateTransaction(description);
			try
			{
				changes.OnComponentChanging(component, null);
				if (callback(context))
				{
					changes.OnComponentChanged(component, null, null, null);
					transaction.Commit();
				}
			}
			finally
			{
				if (!transaction.Committed)
					transaction.Cancel();
			}
		}
	}
}
