namespace Vsip.CalviZo {
	using System.Resources;

    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    /// <summary>
    /// Summary description for CompositeDesigner.
    /// </summary>
    public class CompositeDesigner : System.Windows.Forms.UserControl, IParentDesigner
    {
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Timer reloadTimer;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel controlContainer;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public CompositeDesigner()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// You can specify which entry by default will be selected.
        /// By default it will be the 0 (zero) index.
        /// </summary>
        public int DefaultCategory
        {
            get
            {
                return this.defaultCategory;
            }
            set
            {
                this.defaultCategory = value;
            }
        }

        /// <summary>
        /// The getter returns imageList1, not the list that was passed in; incoming images are
        /// appended to the built-in ones.
        /// </summary>
        public ImageList Images
        {
            get
            {
                return this.categoriesImages;
            }
            set
            {
                if (value != null)
                {
                    foreach (Image img in value.Images)
                    {
                        this.imageList1.Images.Add(img);
                        // Magenta is treated as the transparent colour for all added images.
                        this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);
                    }
                }
                this.categoriesImages = imageList1;
            }
        }

        /// <summary>
        /// You can specify to the designer, by setting this property to true, 
        /// that any changes were done on the structure and the designer should
        /// notify that it should be flushed to persistency.
        /// By default it is false.
        /// </summary>
        bool dirty = false;
        public bool Dirty
        {
            get
            {
                return this.dirty;
            }
            set
            {
                this.dirty = value;
            }
        }

        /// <summary>
        /// You can set the Categories property to define all the categories structure
        /// you want to be displayed on this designer.
        /// </summary>
        #region Categories property
        System.Collections.ArrayList categories = new ArrayList();
        public System.Collections.ArrayList Categories
        {
            get
            {
                return this.categories;
            }
            set
            {
                this.categories = value;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Child categories own their controls, so they are disposed together with the
                // designer.
                foreach (Category category in this.categories)
                    category.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompositeDesigner));
            this.treeCategories = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.reloadTimer = new System.Windows.Forms.Timer(this.components);
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.controlContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // treeCategories
            // 
            this.treeCategories.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeCategories.ImageList = this.imageList1;
            this.treeCategories.Location = new System.Drawing.Point(3, 0);
            this.treeCategories.Name = "treeCategories";
            this.treeCategories.Size = new System.Drawing.Size(165, 304);
            this.treeCategories.TabIndex = 4;
            this.treeCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeCategories_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 304);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(168, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 304);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // controlContainer
            // 
            this.controlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlContainer.Location = new System.Drawing.Point(171, 0);
            this.controlContainer.Name = "controlContainer";
            this.controlContainer.Size = new System.Drawing.Size(357, 304);
            this.controlContainer.TabIndex = 6;
            // 
            // CompositeDesigner
            // 
            this.Controls.Add(this.controlContainer);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.treeCategories);
            this.Controls.Add(this.splitter1);
            this.Name = "CompositeDesigner";
            this.Size = new System.Drawing.Size(528, 304);
            this.ResumeLayout(false);

        }
        #endregion

        public bool IsEmpty()
        {
            return this.treeCategories.Nodes.Count == 0;
        }
        private System.Windows.Forms.TreeView treeCategories;
        private System.Windows.Forms.ImageList categoriesImages;

        private int defaultCategory =0;

        public void Clear()
        {
            this.treeCategories.Nodes.Clear();
            this.categoryToNode.Clear();
            if (this.categories != null)
            {
                this.categories.Clear();
            }
        }

        Dictionary<string, TreeNode> categoryToNode = new Dictionary<string, TreeNode>();

        public void LoadCategories(Category selectedCategory)
        {
            // The index of the top-level node of the current selection is kept so the same
            // position can be reselected after the tree is rebuilt.
            int currentNodeIndex = this.defaultCategory;
            if (this.treeCategories.SelectedNode != null)
            {
                TreeNode rootNode = this.treeCategories.SelectedNode;
                while (rootNode.Parent != null)
                    rootNode = rootNode.Parent;
                currentNodeIndex = rootNode.Index;
            }
            this.treeCategories.BeginUpdate();
            this.treeCategories.Nodes.Clear();
            this.categoryToNode.Clear();
            this.LoadCategories(this.categories, null);
            // A saved index beyond the new root count selects the last root; with no categories
            // nothing is selected.
            if (selectedCategory == null)
            {
                if (this.treeCategories.Nodes.Count > 0)
                    this.treeCategories.SelectedNode = this.treeCategories.Nodes[Math.Min(currentNodeIndex, this.treeCategories.Nodes.Count - 1)];
            }
            else
                SelectCategory(selectedCategory);
            this.treeCategories.ExpandAll();

            this.treeCategories.EndUpdate();
        }

        private void SelectCategory(Category selectedCategory)
        {
            TreeNode node;
            if (this.categoryToNode.TryGetValue(selectedCategory.Name, out node))
            {
                this.treeCategories.SelectedNode = node;
            }
        }

        public void LoadCategories(ArrayList categories, TreeNode root)
        {
            if (categories != null)
            {
                foreach (Category category in categories)
                {
                    category.Update();
                    this.AddCategoryToTree(category, root);
                }
            }
        }

        void AddCategoryToTree(Category category, TreeNode root)
        {
            // The selected image is always 0 and the normal image is shifted by one, e.g.
            // IconIndex 3 uses image 4.
            TreeNode currentNode = new TreeNode(category.Name, category.IconIndex + 1, 0);
            // The node is stored as Owner so RefreshCategory can rebuild this subtree later.
            category.Owner = currentNode;
            currentNode.Tag = category;
            if (root != null)
            {
                root.Nodes.Add(currentNode);
            }
            else
            {
                this.treeCategories.Nodes.Add(currentNode);
            }
            // For duplicate names, the first node added wins, so SelectCategory goes to the
            // earliest match.
            if (!this.categoryToNode.ContainsKey(category.Name))
            {
                this.categoryToNode[category.Name] = currentNode;
            }
            this.LoadCategories(category.Categories, currentNode);
        }

        /// <summary>
        /// Refreshes the category passed as parameter completely, iterating
        /// throught the hierarchy and appending subcategories.
        /// </summary>
        /// <param name="category"></param>
        public void RefreshCategory(Category category)
        {
            // Categories never added to the tree have no TreeNode owner and are skipped.
            TreeNode treeNode = category.Owner as TreeNode;
            if (treeNode != null)
            {
                // Nodes of removed subcategories stay in categoryToNode after this clear.
                treeNode.Nodes.Clear();
                LoadCategories(category.Categories, treeNode);
            }

        }

        /// <summary>
        /// Implements the functionality of showing the selected category's control
        /// as the main/current view of the designer, using the categories tree
        /// as a navigation tool. 
        ///  
        /// </summary>
        /// <param name="sender"></param> the tree that generated the event
        /// <param name="e"></param> the tree nodes event arguments
        private void treeCategories_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Get the category structure from the tag of the node that is selected
            Category current = this.treeCategories.SelectedNode.Tag as Category;

            // Get the control loader implementation, if exists

            ILoader iLoader = current.Loader;

            // Categories without a loader get a property grid that shows their Data object.
            if (iLoader == null)
            {
                //if the loader is null, then we need a minimum functionality: we will default to our
                // default control
                DefaultControl control = new DefaultControl();
                current.Loader = control;
                current.Control = control;
            }
            // Load the control, passing to it the category structure 
            this.controlContainer.Controls.Clear();
            current.Control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlContainer.Controls.Add(current.Control);

            // Data is loaded only on the first selection; later selections reuse the loaded
            // control.
            if (!current.Loaded)
            {
                current.Loader.LoadData(this, current.Data, current);
                current.Loaded = true;
            }
            this.OnSelectCategory(current);
        }

        public delegate void SelectCategoryEventHandler(Category category);
        public event SelectCategoryEventHandler CategorySelected;

        /// <summary>
        /// Fires the event to notify subscribers that a category is selected 
        /// </summary>
        /// <param name="category"></param>
        private void OnSelectCategory(Category category)
        {
            if (CategorySelected != null)
            {
                CategorySelected(category);
            }
        }

        /// <summary>
        /// Returns false only when the category list has been set to null.
        /// </summary>
        public bool Flush()
        {
            if (this.categories != null)
            {
                foreach (Category cat in this.categories)
				 	cat.Flush();
                return true;
            }
            return false;
        }
    }
}
