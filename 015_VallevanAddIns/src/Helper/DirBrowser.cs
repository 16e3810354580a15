/*
 * Wraps the designer folder-browser dialog so a caller can set a prompt, show it starting at My
 * Computer, and then read the chosen directory through ReturnPath.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Vallevan.AddIns.Helper
{
    public class DirBrowser : FolderNameEditor
    {
        /// <summary>
        /// One browser instance is reused, and each ShowDialog call reapplies the description and
        /// start location.
        /// </summary>
        private FolderNameEditor.FolderBrowser fb = new FolderNameEditor.FolderBrowser();
        private string _description = "Choose Directory";
        private string _returnPath = string.Empty;

        #region Properties
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string ReturnPath
        {
            get { return _returnPath; }
        }
        #endregion
        #region Public Methods
        public DirBrowser(){}
        public DialogResult ShowDialog()
        {
            fb.Description = _description;
            fb.StartLocation = FolderBrowserFolder.MyComputer;
            DialogResult ret = fb.ShowDialog();
            // Any result other than OK clears ReturnPath, so it never keeps a path from an earlier
            // successful call.
            if (ret == DialogResult.OK)
            {
                _returnPath = fb.DirectoryPath;
            }
            else
            {
                _returnPath = string.Empty;
            }
            return ret;
        }
        #endregion


    }
}
