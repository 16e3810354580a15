/*
 * Extends the output project node with fixed children: a references node and six template
 * collection nodes, each bound to a list in the project's TemplateCollections and filled with
 * template nodes. These children are built only on the first Update, when the node has none; later
 * updates refresh only the text and icon. The node refuses both deletion and child insertion.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Jalnora.Common.Controls.Editors;
using Jalnora.Template.Helper;
using Vsip.CalviZo.UIAdapters;

namespace Vsip.CalviZo.StructEditor
{
	public class OutputProjectNode : SimpleOutputProjectNode
	{
		public OutputProjectNode(Jalnora.Common.Controls.Editors.StructEditor editor, Vsip.CalviZo.UIAdapters.Project project) : base (editor, project)
		{
		}


		public override bool CanInsertChildren()
		{
			return false;
		}

		public override bool CanDelete()
		{
			return false;
		}
		
		#region Update

		/// <summary>
		/// base.Update sets icon 0, so the language icon must be set afterwards: 10 for C#, 11 for
		/// anything else.
		/// </summary>
		public override void Update()
		{
			base.Update();

			if (TreeNode.Nodes.Count == 0)
			{
				// Refs
				ReferencesNode refs=new ReferencesNode(Editor, project.InnerProject);
				Editor.AddNode(new StructPosition(RefTypeEnum.LAST_CHILD_OF, this), refs);
				// Collections
				
				CollectionDefinition[] definitions = new CollectionDefinition[] {
																					new CollectionDefinition(ListProjectsEditor.VallevanIcon, "Business Framework Templates", "BusinessFrameworkTemplates")
																					, new CollectionDefinition(ListProjectsEditor.BCIcon, "Business Component Templates", "BusinessComponentTemplates")
																					, new CollectionDefinition(ListProjectsEditor.BCIcon, "Business Component Level Templates", "BusinessComponentLevelsTemplates")
																					, new CollectionDefinition(ListProjectsEditor.DataProviderIcon, "Data Provider Templates", "DataProviderTemplates")
																					, new CollectionDefinition(ListProjectsEditor.AllIcon, "All Objects Templates", "AllObjectsTemplates")
																					, new CollectionDefinition(ListProjectsEditor.EnumIcon, "Enum Templates", "EnumTemplates")
																				 };

				StructPosition collPos = new StructPosition(RefTypeEnum.LAST_CHILD_OF, this);
				// A missing collection gets a new list stored back into TemplateCollections, so
				// the node and the project refer to the same list.
				foreach (CollectionDefinition def in definitions)
				{
					ArrayList coll = project.InnerProject.TemplateCollections[def.Name] as ArrayList;
					if (coll == null)
					{
						coll = new ArrayList();
						project.InnerProject.TemplateCollections[def.Name] = coll;
					}

					TemplateCollectionNode col=new TemplateCollectionNode(Editor, def.Description, def.IconIndex, coll);
					Editor.AddNode(collPos, col);

					AddTemplates(col);
				}
			}

			if (project.Language == LanguageId.CSharp)
				Editor.ExecuteCommand(new CmdSetIcon(this, 10));
			else
				Editor.ExecuteCommand(new CmdSetIcon(this, 11));
		}

		private struct CollectionDefinition
		{
			public CollectionDefinition(int icon, string desc, string name)
			{
				this.Name = name;
				this.IconIndex = icon;
				this.Description = desc;
			}

			public int IconIndex;
			public string Name;
			public string Description;
		}

		/// <summary>
		/// Each template reference is wrapped in a UIAdapters.Template bound to this project and
		/// added at the collection's insert position; a null Templates adds nothing.
		/// </summary>
		private void AddTemplates(TemplateCollectionNode collection)
		{
			if (collection.Templates != null)
			{
				StructPosition pos = collection.GetInsertPosition();

				foreach (Vallevan.AddIns.Definition.TemplateReference templateReference in collection.Templates)
				{
					TemplateNode n=new TemplateNode(Editor, new Vsip.CalviZo.UIAdapters.Template(templateReference, this.project));
					Editor.AddNode(pos, n);
				}
			}
		}

		#endregion
	}
}
