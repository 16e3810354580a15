// Stand-in for Visual Studio (devenv.exe): the web forms designer's host, which sites a page's
// components, creates and initializes their designers, runs designer transactions and tells of
// component changes; only the members its callers use do work, the others throw.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace VisualStudio.StandIn
{
	public class DesignerHost : IDesignerHost, IComponentChangeService
	{
		private Assembly[] assemblies;
		private Dictionary<IComponent, IDesigner> designers = new Dictionary<IComponent, IDesigner>();
		private Stack<string> transactions = new Stack<string>();

		/// <summary>
		/// A page of a web project built into these assemblies.
		/// </summary>
		public DesignerHost(params Assembly[] assemblies)
		{
			this.assemblies = assemblies;
		}

		/// <summary>
		/// Puts the component on the page, as dropping it from the toolbox does: sites it (the site gives
		/// this host and the type discovery over the project's assemblies) and creates and initializes
		/// the designer its type names.
		/// </summary>
		public IDesigner Add(IComponent component, string name)
		{
			// The component is sited but put into no container, and ComponentAdding and
			// ComponentAdded are not raised; Visual Studio's host adds it to the page's container
			// and raises both events.
			component.Site = new DesignSite(assemblies) { Host = this, Component = component, Name = name };
			IDesigner designer = TypeDescriptor.CreateDesigner(component, typeof(IDesigner));
			designer.Initialize(component);
			designers[component] = designer;
			return designer;
		}

		public IDesigner GetDesigner(IComponent component)
		{
			IDesigner designer;
			designers.TryGetValue(component, out designer);
			return designer;
		}

		/// <summary>
		/// Any service other than these two gives null, so a designer that asks for, say, the
		/// selection or menu command service gets none; Visual Studio's host offers many more
		/// services.
		/// </summary>
		public object GetService(Type serviceType)
		{
			return serviceType == typeof(IDesignerHost) || serviceType == typeof(IComponentChangeService) ? this : null;
		}

		public DesignerTransaction CreateTransaction()
		{
			return CreateTransaction(null);
		}

		public DesignerTransaction CreateTransaction(string description)
		{
			// TransactionOpening is never raised before TransactionOpened here, nor
			// TransactionClosing before TransactionClosed, unlike Visual Studio's designer host,
			// which raises all four.
			transactions.Push(description);
			if (TransactionOpened != null)
				TransactionOpened(this, EventArgs.Empty);
			return new Transaction(this, description);
		}

		public bool InTransaction
		{
			get { return transactions.Count > 0; }
		}

		public string TransactionDescription
		{
			get { return InTransaction ? transactions.Peek() : null; }
		}

		public event EventHandler TransactionOpened;
		public event DesignerTransactionCloseEventHandler TransactionClosed;

		private void Close(bool commit)
		{
			transactions.Pop();
			if (TransactionClosed != null)
				TransactionClosed(this, new DesignerTransactionCloseEventArgs(commit, transactions.Count == 0));
		}

		private class Transaction : DesignerTransaction
		{
			private DesignerHost host;

			public Transaction(DesignerHost host, string description)
				: base(description)
			{
				this.host = host;
			}

			protected override void OnCommit()
			{
				host.Close(true);
			}

			protected override void OnCancel()
			{
				host.Close(false);
			}
		}

		public event ComponentChangingEventHandler ComponentChanging;
		public event ComponentChangedEventHandler ComponentChanged;

		public void OnComponentChanging(object component, MemberDescriptor member)
		{
			if (ComponentChanging != null)
				ComponentChanging(this, new ComponentChangingEventArgs(component, member));
		}

		public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
		{
			if (ComponentChanged != null)
				ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
		}

		public event EventHandler Activated, Deactivated, LoadComplete, TransactionOpening;
		public event DesignerTransactionCloseEventHandler TransactionClosing;
		public event ComponentEventHandler ComponentAdded, ComponentAdding, ComponentRemoved, ComponentRemoving;
		public event ComponentRenameEventHandler ComponentRename;
		IContainer IDesignerHost.Container { get { throw new NotImplementedException(); } }
		bool IDesignerHost.Loading { get { throw new NotImplementedException(); } }
		IComponent IDesignerHost.RootComponent { get { throw new NotImplementedException(); } }
		string IDesignerHost.RootComponentClassName { get { throw new NotImplementedException(); } }
		void IDesignerHost.Activate() { throw new NotImplementedException(); }
		IComponent IDesignerHost.CreateComponent(Type componentClass) { throw new NotImplementedException(); }
		IComponent IDesignerHost.CreateComponent(Type componentClass, string name) { throw new NotImplementedException(); }
		void IDesignerHost.DestroyComponent(IComponent component) { throw new NotImplementedException(); }
		Type IDesignerHost.GetType(string typeName) { throw new NotImplementedException(); }
		void IServiceContainer.AddService(Type serviceType, object serviceInstance) { throw new NotImplementedException(); }
		void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote) { throw new NotImplementedException(); }
		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback) { throw new NotImplementedException(); }
		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { throw new NotImplementedException(); }
		void IServiceContainer.RemoveService(Type serviceType) { throw new NotImplementedException(); }
		void IServiceContainer.RemoveService(Type serviceType, bool promote) { throw new NotImplementedException(); }
	}
}
