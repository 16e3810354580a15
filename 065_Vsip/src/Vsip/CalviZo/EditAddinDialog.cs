namespace Vsip.CalviZo {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Vallevan.AddIns.Definition;
    using Jalnora.Common.Controls.Editors;
    using System.Linq;
    using Vallevan.Utils;
    /// <summary>
    /// Summary description for EditAddinDialog.
    /// </summary>                          
    public class EditAddinDialog : System.Windows.Forms.UserControl, ILoader
    {

        Vallevan.AddIns.Definition.AddinMetadata metadata = null;
        MetadataPropertiesEditor panel3;
        private IParentDesigner parentDesigner;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private EditorPane pane;

        public EditorPane MyPane
        {
            get
            {
                return this.pane;
            }
            set
            {
                this.pane = value;
            }
        }

        public EditAddinDialog()
        {
            InitializeComponent();
            // Forwards the panel's selection to the pane unless a load is in progress.
            this.panel3.SelectionChanged += new EventHandler<StructNodesEventArgs>(panel3_SelectionChanged);
        }

        public IParentDesigner Designer
        {
            get
            {
                return parentDesigner;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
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
            this.panel3 = new MetadataPropertiesEditor();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Dirty = false;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(552, 408);
            this.panel3.TabIndex = 13;
            // 
            // EditAddinDialog
            // 
            this.Controls.Add(this.panel3);
            
            this.Name = "EditAddinDialog";
            this.Size = new System.Drawing.Size(552, 408);
            this.ResumeLayout(false);

        }
        #endregion

        public void LoadAddin()
        {
            LoadProperties();
        }


        void LoadProperties()
        {
            // LoadMetadata can set Dirty, so the previous value is put back afterwards.
            bool dirty = this.panel3.Dirty;
            this.panel3.LoadMetadata(metadata);
            this.panel3.Dirty = dirty;
        }

        public bool Dirty
        {
            get
            {
                return this.panel3.Dirty;
            }
            set
            {
                this.panel3.Dirty = value;
            }
        }

        /// <summary>
        ///  Handle new property selected by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbProperties_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Load the corresponding information
            LoadAddin();
        }
        /// <summary>
        ///  Handle new direction type selected by the user
        //   We have to recreate the info based on the new direction selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbIn_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Load the corresponding information
            LoadAddin();
        }


        /// <summary>
        /// The element type is always Property, whatever the source array holds.
        /// </summary>
        public static System.Array ResizeArray(System.Array array, int newSize)
        {
            // get the array's element type
            Type elementType = typeof(Property);
            // create new buffer
            System.Array dest = System.Array.CreateInstance(elementType, newSize);
            // Copy the old items
            System.Array.Copy(array, 0, dest, 0, Math.Min(array.Length, newSize));
            // return the new array - it should be cast at destination
            return dest;
        }


        private void btnAdd_Click(object sender, System.EventArgs e)
        {

        }

        #region ILoader Members

        public void LoadData(IParentDesigner parent, object data, Category category)
        {
            // Loading data must not mark the parent dirty, so the earlier state is restored at the
            // end.
            bool dirty = parent.Dirty;

            this.parentDesigner = parent;
            this.metadata = data as AddinMetadata;


            // Suppresses selection events while the panel is being filled.
            this.loading=true;
            this.LoadAddin();
            this.loading=false;
            
            parentDesigner.Dirty = dirty;
        }

        #endregion
        #region ILoader Members

        public bool Flush()
        {
            this.panel3.Flush();
            return true;
        }

		#endregion
        bool loading = false;
        private void panel3_SelectionChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            ArrayList items = new ArrayList();
            foreach (StructNode node in this.panel3.GetSelectedNodes())
            {
                if (node.PropertiesObject != null)
                    items.Add(node.PropertiesObject);
            }
            // MyPane must be set before the user selects anything, or this throws.
            this.MyPane.OnSelectionChange(items);
        }
    }
}
