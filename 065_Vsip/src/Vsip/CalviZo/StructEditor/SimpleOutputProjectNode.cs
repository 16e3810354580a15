/*
 * Shows a UIAdapters.Project as a tree row, with Id in cell 0 and Type in cell 1, and writes cell
 * edits back into it. When the project raises PropertyChanged, the row is redrawn and the editor
 * marked dirty.
 */
using System;
using System.Windows.Forms;
using Jalnora.Common.Controls.Editors;
using Vsip.CalviZo.UIAdapters;

namespace Vsip.CalviZo.StructEditor
{
	public class SimpleOutputProjectNode : StructNode
	{
		protected Vsip.CalviZo.UIAdapters.Project project;
		bool updating = false;
		

		public SimpleOutputProjectNode(Jalnora.Common.Controls.Editors.StructEditor editor, Vsip.CalviZo.UIAdapters.Project project) : base(editor)
		{
			this.project = project;
			this.PropertiesObject = project;
			this.project.PropertyChanged +=new EventHandler(project_PropertyChanged);
		}


		private string basePath;

		public string BasePath
		{
			get
			{
				return basePath;
			}
			set
			{
				basePath = value;
			}
		}

		public Vsip.CalviZo.UIAdapters.Project Project
		{
			get
			{
				return this.project;
			}
		}

		#region Abstract overrides

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.OutputProjectNodeType;
		}

		/// <summary>
		/// New nodes are always inserted right after this one, as siblings.
		/// </summary>
		public override StructPosition GetInsertPosition(object type)
		{
			return new StructPosition(RefTypeEnum.AFTER, this);
		}
	
		/// <summary>
		/// A node with a null project, or a null or empty Id, counts as empty.
		/// </summary>
		public override bool IsEmpty()
		{
			return (project == null || project.Id == null || project.Id.Length == 0);
		}

		public override void Update()
		{
			// While updating is set, AfterTextChange ignores text changes, so the values written
			// here are not parsed back into the project.
			this.updating = true;
			base.Update();
			string name = project.Id;

			Editor.ExecuteCommand(new CmdSetText(this, 0, name));
			Editor.ExecuteCommand(new CmdSetText(this, 1, project.Type.ToString()));
			Editor.ExecuteCommand(new CmdSetIcon(this, 0));
			this.updating = false;
		}

		public override void AfterTextChange(StructCell cell)
		{
			if (!updating)
			{
				switch (cell.Index)
				{
					case 0:		// Id
						project.Id = cell.Text;
						Editor.OnSelectionChanged();
						break;
					case 1:		// Type
						// The text is parsed case-insensitively as a ProjectType name; text that
						// names no value makes Enum.Parse throw.
						project.Type = (Vallevan.AddIns.Helper.ProjectType)Enum.Parse(typeof(Vallevan.AddIns.Helper.ProjectType), cell.Text, true);
						break;
				}
			}
		}

		public override bool CanDelete()
		{
			return true;
		}


		public override bool CanEdit()
		{
			return true;
		}

		#endregion

		/// <summary>
		/// In a ListProjectsEditor, setting Dirty to true also marks the dialog's designer dirty
		/// and flags the pane to reload categories.
		/// </summary>
		private void project_PropertyChanged(object sender, EventArgs e)
		{
			this.Update();
			Editor.Dirty=true;
		}


	}
}
