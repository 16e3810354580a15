/*
 * Describes a GroupBox container with a zero size and no name prefix, with layout suspension
 * requested but no BeginInit call.
 */
namespace Vallevan.Metadata.Forms.Standard
{
	public class WinGroup : IControlType
	{
		#region Public Methods

		public string ClassName
		{
			get { return "System.Windows.Forms.GroupBox"; }
		}

		public Size Size
		{
            get { return new Size(); }
		}

		public string Prefix
		{
			get { return ""; }
		}

		public bool ShouldSuspendLayout
		{
			get { return true; }
		}

        public bool ShouldBeginInit 
        {
            get { return false; }
        }
        #endregion
    }
}
