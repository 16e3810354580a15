/*
 * Wizard page that fills itself with a database-object selector and passes the chosen objects on
 * through stepFinished. FinishStep reads the selector's current selection and raises the step only
 * when at least one object is chosen. Otherwise it shows a warning and raises nothing. Reload and
 * ResetPage both reload the selector but leave different FirstTimeLoading values, and ResetPage
 * first calls ResetSituation on the shared DVGSystemClass instance.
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
	public class WizardThirdPage : WizardPage
	{
		private DBObjectsSelector objectsSelector;
        /// <summary>
        /// Set in FinishStep and sent as the only output value, so it keeps the previous selection
        /// until FinishStep runs again.
        /// </summary>
        DBObjectCollection selectedObjects;

        public WizardThirdPage()
        {
			InitializeObjectsSelector();

            //Initializing the title and the subtitle of the banner  
            bannerTitle = "Database Objects Selection";
            bannerSubTitle = "Select database objects";
        }

		public override void InitializeComponent()
		{      
            DockPadding.All = 2;

			//Name, Size
			this.Name = "WizardThirdPage";
			this.Size = new System.Drawing.Size(624, 352);
        }

		#region InitializeObjectsSelector()

		private void InitializeObjectsSelector()
		{
            objectsSelector = new DBObjectsSelector();
            objectsSelector.Dock = DockStyle.Fill;
            objectsSelector.Location = new System.Drawing.Point(0, 0);
            objectsSelector.Name = "objectsSelector";

			this.Controls.Add(this.objectsSelector);
        }

		#endregion

		#region RaiseStepFinishedEvent()

        public override void DoStepFinished()
        {
            if (stepFinished != null)
            {
                ArrayList outputValues = new ArrayList();
                outputValues.Add(selectedObjects);
                stepFinished(this, new WizardPage.StepFinishedEventArgs(outputValues));
            }
        }
        #endregion

		public override void FinishStep()
		{
			selectedObjects = objectsSelector.SelectedObjects;
			if ((selectedObjects.Count) > 0)
			{
				DoStepFinished();
			}
			else
			{
				MessageBox.Show(this, "No Selected Objects", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public override void Reload()
		{
			objectsSelector.Reload();
			// The flag is set after the reload, so this reload still runs with its old value.
			objectsSelector.FirstTimeLoading = false;
		}	


		public override void ResetPage()
		{
			// The reset comes before the reload so that the selector reloads after it.
			DVGSystemClass.Instance.ResetSituation();
			objectsSelector.Reload();
			objectsSelector.FirstTimeLoading = true;
		}

	}
}
