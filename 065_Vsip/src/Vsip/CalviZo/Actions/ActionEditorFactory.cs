/*
 * Editor factory that creates ActionsEditor instances for the package, registered under the same
 * GUID as the ActionsEditor class.
 */
using ActionEditorControl;
using Jalnora.VisualStudio.Framework.Editors;

namespace Vsip.CalviZo.Actions
{
    [System.Runtime.InteropServices.GuidAttribute("3919FBE1-7043-4e98-BA90-F725344EF9AA")]
    public class ActionEditorFactory : Jalnora.VisualStudio.Framework.Editors.AbstractEditorFactory<ActionsEditor>
	{
		#region Public Methods
		public ActionEditorFactory()
            : base(CalviZo.Package)
		{
		}

		#endregion Public Methods

	}
}
