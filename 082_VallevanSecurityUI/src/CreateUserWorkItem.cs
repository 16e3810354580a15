/*
 * Hosts a CreateUserWizardControl as the smart part of a work item over a MembershipUser. It
 * offers only the save-and-close and save-and-new standard commands, and disposes the wizard's
 * control after the base disposal.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.WorkItems;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Collections;
using Vallevan.Practices.CompositeUI;
using System.Web.Security;

namespace Vallevan.Security.UI
{
	public class CreateUserWorkItem : SimpleWorkItem<MembershipUser>
	{
        public CreateUserWorkItem()
            : base()
        {
            SmartPart = new CreateUserWizardControl();
        }

		protected override System.Collections.Generic.IEnumerable<UICommandDefinition> GetUICommandDefinition(string site)
		{
			// The standard definitions are built for whatever site the caller passes.
			return Vallevan.Practices.CompositeUI.Constants.StandardCommandDefinitions.GetCommandDefinitions(
				site, Constants.Command.SaveAndClose, Constants.Command.SaveAndNew);
		}
		
		protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            SmartPart.Control.Dispose();
        }

	}
}
