/*
 * This user control lists an add-in definition's output projects in a ListProjectsEditor, with Add
 * and Remove buttons. LoadData fills the editor with selection handling switched off and both
 * dirty flags kept as they were, then stores the category and hooks the editor's node add and
 * delete events. Each removal, added node or deleted node flushes the editor, updates the category
 * and asks the parent designer to refresh it. Selection changes pass the selected properties
 * objects to the EditorPane.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Jalnora.Common.Controls.Editors;

using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo
{
	public class EditProjectsDialog : System.Windows.Forms.UserControl, ILoader
	{
    private IParentDesigner parentDesigner;
    private ListProjectsEditor editor;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button removeButton;
    private Category category;
    private string basePath;
    private System.ComponentModel.Container components = null;
    private EditorPane pane;
    private bool loading;

    public string BasePath
    {
      get
      {
        return this.basePath;
      }

      set
      {
        this.basePath = value;
      }
    }

		#region UserControl

		public EditProjectsDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      editor.SelectionChanged += new EventHandler<StructNodesEventArgs>(editor_SelectionChanged);
    }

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
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
        {
          components.Dispose();
        }
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.editor = new Vsip.CalviZo.ListProjectsEditor();
      this.addButton = new System.Windows.Forms.Button();
      this.removeButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // editor
      // 
      this.editor.AllowFocusEditor = false;
      this.editor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.editor.Dirty = false;
      this.editor.Location = new System.Drawing.Point(0, 0);
      this.editor.Name = "editor";
      this.editor.Size = new System.Drawing.Size(488, 288);
      this.editor.TabIndex = 0;
      // 
      // addButton
      // 
      this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.addButton.Location = new System.Drawing.Point(296, 296);
      this.addButton.Name = "addButton";
      this.addButton.Size = new System.Drawing.Size(88, 24);
      this.addButton.TabIndex = 1;
      this.addButton.Text = "&Add";
      this.addButton.Click += new System.EventHandler(this.addButton_Click);
      // 
      // removeButton
      // 
      this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.removeButton.Location = new System.Drawing.Point(392, 296);
      this.removeButton.Name = "removeButton";
      this.removeButton.Size = new System.Drawing.Size(88, 24);
      this.removeButton.TabIndex = 2;
      this.removeButton.Text = "&Remove";
      this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
      // 
      // EditProjectsDialog
      // 
      this.Controls.Add(this.removeButton);
      this.Controls.Add(this.addButton);
      this.Controls.Add(this.editor);
      this.Name = "EditProjectsDialog";
      this.Size = new System.Drawing.Size(488, 328);
      this.ResumeLayout(false);
    }
		#endregion
 
    public void LoadProjects(AddInDefinition definition)
    {
      // The editor's dirty flag is saved and restored so that loading alone does not mark it as
      // modified.
      bool dirty = editor.Dirty;

      editor.LoadProjects(definition);

      editor.Dirty = dirty;
    }

    public bool Dirty
    {
      get
      {
        return editor.Dirty;
      }

      set
      {
        editor.Dirty = value;
      }
    }

    #region ILoader Members

    public void LoadData(IParentDesigner parent, object data, Category cat)
    {
      bool dirty  = parent.Dirty;
      this.parentDesigner = parent;
      
      // Selection events raised while the projects are loaded are dropped by
      // editor_SelectionChanged.
      loading = true;
      LoadProjects(data as AddInDefinition);
      loading = false;

      //Make sure to restore the dirty flag before returning
      parentDesigner.Dirty = dirty;      

      // The category is stored before the handlers below are attached, because they update and
      // refresh it.
      this.category = cat;  
      // These handlers pass on only the affected node and discard the sender.
      editor.NodeAdded += delegate(object sender, StructNodeEventArgs e) { editor_NodeAdded(e.Node); };
      editor.NodeDeleted += delegate(object sender, StructNodeEventArgs e) { editor_NodeDeleted(e.Node); };	
    }

    public bool Flush()
    {
      return editor.Flush();
    }

    #endregion

    private void editor_SelectionChanged(object sender, EventArgs e)
    {
      if (loading)
        return;

      ArrayList properties = new ArrayList();
      
      foreach (StructNode node in  editor.GetSelectedNodes())
      {
        // Null entries in the selection are skipped, as well as nodes without a properties object.
        if (node != null &&  node.PropertiesObject != null)
        {
          properties.Add(node.PropertiesObject);
        }
      }

      this.MyPane.OnSelectionChange(properties);
    }

		private void addButton_Click(object sender, System.EventArgs e)
		{
			// The editor's new-item command adds the node; the refresh then follows through the
			// NodeAdded handler.
			editor.ExecuteNewItem();
		}

    private void removeButton_Click(object sender, System.EventArgs e)
    {
      editor.ExecuteDeleteItem();
      // The editor is flushed first, then the category is updated and the parent designer redraws
      // it; the node add and delete handlers repeat these same three steps.
      this.Flush();

      this.category.Update();
      this.parentDesigner.RefreshCategory(category);
    }

    private void editor_NodeAdded(StructNode node)
    {
      this.Flush();

      this.category.Update();
      this.parentDesigner.RefreshCategory(category);
    }

    private void editor_NodeDeleted(StructNode node)
    {
      this.Flush();

      this.category.Update();
      this.parentDesigner.RefreshCategory(category);
    }

  }
}
