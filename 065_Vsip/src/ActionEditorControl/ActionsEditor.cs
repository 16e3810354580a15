/*
 * Edits a list of actions in a tree editor: it loads an Actions document from XML, shows one row
 * per action under a single root, tracks changes and writes the list back. Initialize(fileName)
 * first calls Define to set up the hierarchy definition and the columns. It then deserializes the
 * file and hands the tree built by ActionHierarchyBuilder to the base editor. Each action, whether
 * loaded or newly created, has its ActionChanged event routed to OnStructModified, and the
 * StructModified handler sets isDirty. Save rebuilds an Actions object from the root's children
 * and serializes it, and selection changes go to the editor supplied through SetParent.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jalnora.VisualStudio.Framework.Editors;
using System.Runtime.InteropServices;
using Vallevan.Utils;
using Vallevan.Actions;
using Jalnora.Common.Helpers.Hierarchy.Definition;
using Jalnora.Common.Helpers.Hierarchy;
using Jalnora.Common.Controls.Editors;
using DevExpress.XtraTreeList.Columns;
using Jalnora.Common.Helpers.Generics;

#endregion

namespace ActionEditorControl
{
    [Guid("3919FBE1-7043-4e98-BA90-F725344EF9AA")]
    public class ActionsEditor : GenericEditor, IEditorInitializable
    {
        /// <summary>
        /// Lets Define do its setup only once, so repeated Initialize calls neither add the columns
        /// again nor attach the event handlers twice.
        /// </summary>
        bool definitionInitialized = false;
        bool isDirty = false;
#pragma warning disable 0169, 0414
        IVsEditor myEditor;
#pragma warning restore 0169, 0414

        public ActionsEditor()
        {
        }

        public void Define()
        {
            if (!definitionInitialized)
            {
                this.DefineHierarchy();
                this.AddColumn("Name", 500);
                this.AddColumn("UseInSet", 50);
                this.definitionInitialized = true;
                this.StructModified += new EventHandler(ActionsEditor_StructModified);
                this.SelectionChanged += new EventHandler<StructNodesEventArgs>(ActionsEditor_SelectionChanged);
            }
        }

        /// <summary>
        /// myEditor is assigned only in SetParent, so SetParent must run before the first selection
        /// change arrives; the data items are passed as both arguments.
        /// </summary>
        private void ActionsEditor_SelectionChanged(object sender, StructNodesEventArgs e)
        {
            this.myEditor.OnSelectionChange(e.DataItems, e.DataItems);
        }

        private void ActionsEditor_StructModified(object sender, EventArgs e)
        {
            this.isDirty = true;
        }

        /// <summary>
        /// Only the UseInSet and Image columns enter edit mode on focus; Name, for example, does
        /// not.
        /// </summary>
        public override bool EditOnFocus(TreeListColumn column)
        {
            if (column.Name == "UseInSet" || column.Name == "Image")
                return true;
            return false ;
        }

        /// <summary>
        /// Reads only the root's direct children, in tree order. An item whose Data is not an
        /// Action adds a null entry, and an empty tree gives an empty array rather than null.
        /// </summary>
        public Vallevan.Actions.Actions GetActions()
        {
            IHierarchyItem root = this.GetHierarchy();

            Vallevan.Actions.Actions actions = new Vallevan.Actions.Actions();
            List<Vallevan.Actions.Action> actionList = new List<Vallevan.Actions.Action>();
            foreach (IHierarchyItem action in root.Items)
            {
                actionList.Add(action.Data as Vallevan.Actions.Action);
            }


            actions.Action = actionList.ToArray();
            return actions;

        }

        protected override StructItemEditor GetDefaultEditor(Type type, Jalnora.Common.Controls.Editors.StructNode node, string columnName)
        {
            if (columnName == "Image")
                return new ImageStructItemEditor();
            return base.GetDefaultEditor(type, node, columnName);
        }

        private void DefineHierarchy()
        {
            var hierarchyDefinition = new HierarchyDefinition(); //we start with the hierarchy

            var action = new DefaultHierarchyDefinition("Action")
            {
                Icon = Vsip.CalviZo.Icons.event256
            };

            // The root definition takes Action items as children, and Add and Edit are added to
            // its disabled actions; the same Action definition is also registered at the top
            // level.
            var root = new HierarchyItemDefinition<RootElement>(action);
            root.DisabledActions |= Jalnora.Common.Helpers.Hierarchy.Definition.Actions.Add |
                                    Jalnora.Common.Helpers.Hierarchy.Definition.Actions.Edit;

            root.Items.Add(action);
            root.Icon = Vsip.CalviZo.Icons.actiongroup;
            hierarchyDefinition.Items.Add(action);
            hierarchyDefinition.Items.Add(root);

            //assign the definition to our tree editor
            Definition = hierarchyDefinition;
        }

        /// <summary>
        /// Only the kind "Action" produces an item. The new action is hooked to ActionChanged, so
        /// edits to it mark the editor dirty in the same way as edits to loaded actions.
        /// </summary>
        protected override IHierarchyItem CreateItem(string obj)
        {
            if (obj == "Action")
            {
                var action = new Vallevan.Actions.Action();
                action.ActionChanged += new EventHandler(action_ActionChanged);
                return new HierarchyItem("Action", action);
            }
            return null;
        }

        void action_ActionChanged(object sender, EventArgs e)
        {
            this.OnStructModified();
        }

        /// <summary>
        /// Loaded actions are hooked here because the builder only wraps them. A null document, or
        /// one with no Action elements, still gives an empty root.
        /// </summary>
        public void Initialize(Vallevan.Actions.Actions actions)
        {
            ActionHierarchyBuilder builder = new ActionHierarchyBuilder();
            IHierarchyItem actionsHierarchy = builder.Construct("Actions", actions);
            if (actions != null && actions.Action != null)
            {
                foreach (var action in actions.Action)
                {
                    action.ActionChanged += new EventHandler(action_ActionChanged);
                }
            }

            this.Initialize(actionsHierarchy);
        }

        public void SetParent(IVsEditor parent)
        {
            this.myEditor = parent;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ActionsEditor
            // 
            this.Name = "ActionsEditor";
            this.Load += new System.EventHandler(ActionsEditor_Load);
            this.ResumeLayout(false);

        }

        private void ActionsEditor_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any deserialization failure leaves actions null, so an unreadable or missing file opens
        /// as an empty list; isDirty is cleared last so the freshly loaded content does not count
        /// as a change.
        /// </summary>
        public void Initialize(string fileName)
        {
            this.Define();
            Vallevan.Actions.Actions actions = null;
            try
            {
                actions = XmlSerializer<Vallevan.Actions.Actions>.Deserialize(fileName);
            }
            catch 
            {
                //ignore serialization errors
            }

            this.Initialize(actions);
            this.isDirty = false;
        }

        public bool IsDirty
        {
            get { return this.isDirty; }
        }

        /// <summary>
        /// If Serialize throws, isDirty keeps its earlier value, but the base Dirty flag has
        /// already been cleared.
        /// </summary>
        public void Save(string fileName)
        {
            this.Dirty = false;
            var actions = this.GetActions();
            XmlSerializer<Vallevan.Actions.Actions>.Serialize(actions, fileName );
            this.isDirty = false;
        }
    }
}
