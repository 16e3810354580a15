/*
 * Fallback ILoader that shows a category's data object in a property grid filling the control.
 * LoadData puts the data into the grid and keeps the designer. From then on, any value edited in
 * the grid sets that designer's Dirty flag.
 */
namespace Vsip.CalviZo {
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for DefaultControl.
    /// </summary>
    public class DefaultControl : System.Windows.Forms.UserControl, ILoader
    {
        private System.Windows.Forms.PropertyGrid propertyGrid1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private IParentDesigner parentDesigner;

        public DefaultControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.CommandsVisibleIfAvailable = true;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.LargeButtons = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(150, 150);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.Text = "propertyGrid1";
            this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // DefaultControl
            // 

            this.Controls.Add(this.propertyGrid1);
            this.Name = "DefaultControl";
            this.ResumeLayout(false);

        }
        #endregion

        #region ILoader Members

        public void LoadData(IParentDesigner designer, object data, Category category)
        {
            // A null data object leaves the grid empty.
            this.propertyGrid1.SelectedObject = data;
            this.parentDesigner = designer;
        }

        /// <summary>
        /// There is nothing to write back here, because the property grid edits the selected object
        /// directly, so the flush always reports success.
        /// </summary>
        public bool Flush()
        {
            return true;
        }

        #endregion

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.parentDesigner.Dirty = true;
        }


    }
}
