using System.IO;
using Jalnora.Common.Controls.Editors;

namespace Vsip.CalviZo.StructEditor
{
	/// <summary>
	/// A template of a template collection: its first cell is the template's name, the second its
	/// kind; the template file is the name plus .dkt.
	/// </summary>
	public class TemplateNode : StructNode
	{
		private bool updating;
		private Vsip.CalviZo.UIAdapters.Template template;

		public TemplateNode(Jalnora.Common.Controls.Editors.StructEditor editor, Vsip.CalviZo.UIAdapters.Template template) : base(editor)
		{
			this.template = template;
			PropertiesObject = template;
		}

		public Vsip.CalviZo.UIAdapters.Template Template
		{
			get { return this.template; }
		}

		/// <summary>
		/// The template file, relative to the project's folder.
		/// </summary>
		public string RelativePath
		{
			get { return this.template.TemplateFile; }
			set { this.template.TemplateFile = value; }
		}

		public override StructPosition GetInsertPosition(object type)
		{
			return new StructPosition(RefTypeEnum.AFTER, this);
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.TemplateNodeType;
		}

		public override void Update()
		{
			this.updating = true;
			base.Update();
			this.Editor.ExecuteCommand(new CmdSetText(this, 0, this.template.TemplateName));
			this.Editor.ExecuteCommand(new CmdSetText(this, 1, ProjectEditor.CodeClass.Code.ToString()));
			this.Editor.ExecuteCommand(new CmdSetIcon(this, ProjectEditor.TemplateIcon));
			this.updating = false;
		}

		public override bool IsEmpty()
		{
			return this.template.TemplateName.Length == 0;
		}

		public override void AfterTextChange(StructCell cell)
		{
			if (!this.updating && cell.Index == 0)
			{
				this.RelativePath = cell.Text.Length == 0 ? "" : cell.Text + ".dkt";
				this.Editor.Dirty = true;
			}
		}
	}
}
