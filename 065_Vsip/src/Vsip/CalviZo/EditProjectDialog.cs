/*
 * This user control hosts a ProjectEditor for one project. A parent designer passes the project
 * through LoadData, and the control loads it into the editor so that neither the editor's nor the
 * designer's dirty flag changes because of the load. Selection changes are ignored while loading.
 * After that, each change sends the non-null properties objects of the selected nodes to the
 * assigned EditorPane. Dirty and Flush are forwarded straight to the editor.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Jalnora.Common.Controls;
using Jalnora.Common.Controls.Editors;
using Vsip.CalviZo.UIAdapters;

namespace Vsip.CalviZo
{
	public class EditProjectDialog : System.Windows.Forms.UserControl, ILoader
	{
		private Vsip.CalviZo.UIAdapters.Project definition;
    private IParentDesigner parentDesigner;
    private ProjectEditor editor;
    private System.ComponentModel.Container components = null;
    private EditorPane pane;
    private bool loading;

		#region UserControl

		public EditProjectDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      // The handler is attached after InitializeComponent because that is where the editor is
      // created.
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
      this.editor = new Vsip.CalviZo.ProjectEditor();
      this.SuspendLayout();
      // 
      // editor
      // 
      this.editor.AllowFocusEditor = false;
      this.editor.Dirty = false;
      this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
      this.editor.Location = new System.Drawing.Point(0, 0);
      this.editor.Name = "editor";
      this.editor.Size = new System.Drawing.Size(552, 408);
      this.editor.TabIndex = 0;
      // 
      // EditProjectDialog
      // 
      this.Controls.Add(this.editor);
      this.Name = "EditProjectDialog";
      this.Size = new System.Drawing.Size(552, 408);
      this.ResumeLayout(false);
    }

		#endregion

 
    public void LoadProject()
    {
      // The flag is saved and restored so that filling the editor does not by itself mark it as
      // modified.
      bool dirty = editor.Dirty;

      editor.LoadProject(this.definition);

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

    public void LoadData(IParentDesigner parent, object data, Category category)
    {
      // The designer's flag is read first so it can be put back once loading has finished.
      bool dirty  = parent.Dirty;
      this.parentDesigner = parent;

      // Data that is not a Project becomes null, and null is passed to the editor as it is.
      this.definition = data as Vsip.CalviZo.UIAdapters.Project;

      // While this is true, editor_SelectionChanged returns at once, so selection events raised
      // during the fill never reach the pane.
      loading = true;
      LoadProject();
      loading = false;    
      
      //Make sure to restore the dirty flag before returning
      parentDesigner.Dirty = dirty;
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
        if (node.PropertiesObject != null)
        {
          properties.Add(node.PropertiesObject);
        }
      }

      // MyPane must be set before any selection change that happens after loading.
      this.MyPane.OnSelectionChange(properties);
    }

  }
}
