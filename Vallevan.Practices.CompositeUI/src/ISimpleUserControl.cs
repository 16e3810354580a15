using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// A form's view: shown in a window by a SimpleWorkItem with the object it edits and the mode.
	/// </summary>
	public interface ISimpleUserControl : ISmartPartInfoProvider
	{
		Control Control { get; }
		void SetInstance(object instance, VallevanMode mode);
	}
}
