/*
 * Describes a plain Panel container: zero size and the "panel" prefix, with layout suspension
 * requested but no BeginInit call.
 */
namespace Vallevan.Metadata.Forms.Standard
{
	public class WinPanel : IControlType
	{
		#region Public Methods

		public string ClassName
		{
			get { return "System.Windows.Forms.Panel"; }
		}

		public Size Size
		{
            get { return new Size(); }
		}

		public string Prefix
		{
			get { return "panel"; }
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
