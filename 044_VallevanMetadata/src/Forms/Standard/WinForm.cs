/*
 * Describes the generated form itself: a fixed 1 by 1 size and the "form" prefix, with layout
 * suspension requested but no BeginInit.
 */
namespace Vallevan.Metadata.Forms.Standard
{
	public class WinForm : IControlType
	{
		#region Public Methods

		public string ClassName
		{
			get { return "System.Windows.Forms"; }
		}

		public Size Size
		{
			get { return new Size(1, 1); }
		}

		public string Prefix
		{
			get { return "form"; }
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
