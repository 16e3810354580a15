/*
 * Wizard page that fills itself with a metadata-creation control and lets the user load or save
 * that control's connection settings as XML files. FinishStep only asks the control to create
 * metadata. The step finishes later, when the control raises MetadataCreated: the handler stores
 * the resulting path and raises stepFinished with that path as the only output value. Reload loads
 * a preset connection file when its path is non-blank, and ResetPage clears that path.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Jalnora.ReverseEngineering.Wizard;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.DB.DBExceptions;
using Jalnora.ReverseEngineering.Controls;

namespace Jalnora.ReverseEngineering
{
	public class WizardSecondPage : WizardPage
	{
		/// <summary>
		/// Both dialogs are created in InitializeComponent, so LoadConnectionInfo and
		/// SaveConnectionInfo need it to have run first.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDlg;

        /// <summary>
        /// Set only by the MetadataCreated handler, so it stays empty until the control reports a
        /// created file.
        /// </summary>
        private string metadataPath;
        private string connectionFilePath;
        private System.Windows.Forms.SaveFileDialog saveFileDlg;
        
		private MetadataCreator mdataCreator;
        
        public WizardSecondPage()
        {
			metadataPath = "";
            connectionFilePath = "";
            
            InitializeMetadataCreator();

            //Initializing the title and the subtitle of the banner 
            bannerTitle = "Connection Information";
            bannerSubTitle = "Enter the connection information to load the database objects";
        }

        public override void InitializeComponent()
		{
            openFileDlg = new OpenFileDialog();
            
            saveFileDlg = new SaveFileDialog();
            
            openFileDlg.Filter = "XML File (*.xml)|*.xml";
			openFileDlg.RestoreDirectory = true;

            saveFileDlg.Filter = "XML File (*.xml)|*.xml";
            saveFileDlg.RestoreDirectory = true;
            
            DockPadding.All = 5;

			//Name, Size
			this.Name = "WizardSecondPage";
			this.Size = new System.Drawing.Size(616, 304);
        }

        #region Properties
        public string ConnectionFilePath
		{
			set
			{
				connectionFilePath = value;
			}
			get
			{
				return connectionFilePath;
			}
		}
		#endregion


        #region Metadata Creator
		private void InitializeMetadataCreator()
		{
            mdataCreator = new MetadataCreator();
            mdataCreator.Location = new Point(0, 0);
            mdataCreator.Dock = DockStyle.Fill;
            mdataCreator.Name = "mdataCreator";
            mdataCreator.TabIndex = 0;
			mdataCreator.DockPadding.All = 2;
            // This subscription is what ends the step, since FinishStep itself never raises
            // stepFinished.
            mdataCreator.MetadataCreated += new Jalnora.ReverseEngineering.Controls.MetadataCreator.MetadataCreatedEventHandler(mdataCreator_MetadataCreated);
            this.Controls.Add(this.mdataCreator);
        }

        private void mdataCreator_MetadataCreated(object sender, Jalnora.ReverseEngineering.Controls.MetadataCreator.MetadataCreatedEventArgs e)
        {
			metadataPath = e.MetadataPath;
            
            // Raising the step here rather than in FinishStep means it fires only after the
            // control reports metadata, with metadataPath already set.
            DoStepFinished();
        }
        #endregion

        public override void FinishStep()
        {
            mdataCreator.CreateMetadata();
        }

		public override void Reload()
		{
			// A blank or whitespace-only path skips loading, and the control keeps whatever it
			// already shows.
			if (!connectionFilePath.Trim().Equals(""))
			{
				mdataCreator.LoadFromFile(connectionFilePath);
				mdataCreator.Refresh();
			}
		}

        public override void ResetPage()
        {
            connectionFilePath = "";
        }


        #region RaiseStepFinishedEvent()

        public override void DoStepFinished()
        {
            if (stepFinished != null)
            {
                // The list holds exactly one item, the metadata path.
                ArrayList outputValues = new ArrayList();
                outputValues.Add(metadataPath);
                stepFinished(this, new WizardPage.StepFinishedEventArgs(outputValues));
            }
        }
        #endregion


        #region LoadConnectionInfo
        public void LoadConnectionInfo()
        {
            try
            {
                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    mdataCreator.LoadFromFile(openFileDlg.FileName);
                    mdataCreator.Refresh();
                    
                }

            }
            catch(InvalidOperationException)
            {
                // An InvalidOperationException from the dialog or the load is shown as an invalid
                // connection file, and any other exception reaches the caller.
                MessageBox.Show(this,"The Connection File Is Not Valid", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region SaveConnectionInfo
        public void SaveConnectionInfo()
        {
            // Cancelling the dialog writes nothing.
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                mdataCreator.SaveToFile(saveFileDlg.FileName);
                
            }
        }
        #endregion

    }
}
