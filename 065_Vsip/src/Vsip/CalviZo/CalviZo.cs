using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Vallevan.Services;
using Vsip.CalviZo.Actions;

namespace Vsip.CalviZo
{
	/// <summary>
	/// The package of the template project editors: add-in definitions (.dktp) and actions.
	/// </summary>
	[Guid("3f25a911-d97d-446c-a796-5f53700956c4")]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
	[ProvideEditorExtension(typeof(EditorFactory), ".dktp", 32)]
	[ProvideService(typeof(IActionsService))]
	public sealed class CalviZo : Microsoft.VisualStudio.Shell.Package
	{
		/// <summary>
		/// The package once the shell has sited it.
		/// </summary>
		public static CalviZo Package;

		protected override void Initialize()
		{
			base.Initialize();
			Package = this;
			RegisterEditorFactory(new EditorFactory(this));
			RegisterEditorFactory(new ActionEditorFactory());
			((IServiceContainer)this).AddService(typeof(IActionsService), new ActionsService(), true);
		}

		public object GetUIService(Type serviceType)
		{
			return GetService(serviceType);
		}
	}
}
