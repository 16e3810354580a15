using System;
using Jalnora.Common.Controls.Editors.Hierarchy;
using Jalnora.Common.Helpers.Hierarchy;
using Jalnora.Common.Helpers.Hierarchy.Definition;

namespace Jalnora.Common.Controls.Editors
{
	/// <summary>
	/// A struct editor driven by a hierarchy definition: the definition of each item's kind tells
	/// what it holds, what is inserted under or after it, its icon and whether it can be edited.
	/// StructModified is raised on every change of the structure or of a cell.
	/// </summary>
	public class GenericEditor : StructEditor, IHierarchyItemFactory
	{
		private HierarchyDefinition definition;

		public event EventHandler StructModified;

		public GenericEditor()
		{
			NodeAdded += delegate(object sender, StructNodeEventArgs e) { OnStructModified(); };
			NodeDeleted += delegate(object sender, StructNodeEventArgs e) { OnStructModified(); };
			NodeColumnEdited += delegate(object sender, StructNodeColumnEventArgs e) { OnStructModified(); };
		}

		public HierarchyDefinition Definition
		{
			get { return definition; }
			set { definition = value; }
		}

		protected void OnStructModified()
		{
			if (StructModified != null)
				StructModified(this, EventArgs.Empty);
		}

		/// <summary>
		/// Builds the tree with this editor as the item factory and the definition's icons.
		/// </summary>
		public override void Initialize(IHierarchyItem item)
		{
			SimpleUIHierarchy ui = new SimpleUIHierarchy();
			if (definition != null)
			{
				foreach (IHierarchyItemDefinition itemDefinition in definition.Items)
				{
					if (itemDefinition.Icon != null)
						ui.Add(itemDefinition.Kind, itemDefinition.Icon);
				}
			}
			Initialize(item, this, ui);
		}

		public IHierarchyItem Create(string kind)
		{
			return CreateItem(kind);
		}

		protected virtual IHierarchyItem CreateItem(string kind)
		{
			IHierarchyItemDefinition itemDefinition = GetDefinition(kind);
			return itemDefinition == null ? null : itemDefinition.CreateItem();
		}

		private IHierarchyItemDefinition GetDefinition(string kind)
		{
			return definition == null || kind == null ? null : definition.GetDefinitionFor(kind);
		}

		private IHierarchyItemDefinition GetDefinition(StructNode node)
		{
			return node == null || node.HierarchyItem == null ? null : GetDefinition(node.HierarchyItem.Kind);
		}

		/// <summary>
		/// The kind the current item's definition inserts.
		/// </summary>
		public override object GetDefaultInsertType()
		{
			IHierarchyItemDefinition itemDefinition = GetDefinition(GetCurrentNode());
			if (itemDefinition == null || itemDefinition.DefaultInsertItem == null)
				return base.GetDefaultInsertType();
			return itemDefinition.DefaultInsertItem.Kind;
		}

		/// <summary>
		/// A kind that the current item holds goes under it, any other after it.
		/// </summary>
		public override StructPosition GetInsertPosition(object type)
		{
			StructNode node = GetCurrentNode();
			IHierarchyItemDefinition itemDefinition = GetDefinition(node);
			if (itemDefinition == null)
				return base.GetInsertPosition(type);
			foreach (IHierarchyItemDefinition child in itemDefinition.Items)
			{
				if (child.Kind == (string)type)
					return new StructPosition(RefTypeEnum.LAST_CHILD_OF, node);
			}
			return new StructPosition(RefTypeEnum.AFTER, node);
		}

		public override bool CanInsertChildren(StructNode node)
		{
			return node != null && (GetDefinition(node) != null || base.CanInsertChildren(node));
		}

		public override bool CanEdit(StructNode node)
		{
			IHierarchyItemDefinition itemDefinition = GetDefinition(node);
			if (itemDefinition != null && (itemDefinition.DisabledActions & Actions.Edit) != 0)
				return false;
			return base.CanEdit(node);
		}

		/// <summary>
		/// The root holds the document and is never deleted.
		/// </summary>
		public override bool CanDelete(StructNode node)
		{
			return node.ParentNode != null && base.CanDelete(node);
		}
	}
}
