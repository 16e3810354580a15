/*
 * Represents one node of a navigation tree: a name, the data to show, the control that shows it,
 * the loader that fills that control, and a list of child categories. Loaded records whether the
 * loader has already received the data, and Owner holds whatever object stands for the category in
 * the tree. Flush and Dispose both recurse through the child list, so a call on a top-level
 * category reaches its whole subtree.
 */
namespace Vsip.CalviZo
{
	using System;
	using System.Windows.Forms;
	using System.Collections;

	/// <summary>
	/// Summary description for Category.
	/// </summary>
	public class Category:IDisposable
    {
        private Control control;
        private string name;
        private object data;
        private ILoader loader;
        private bool loaded = false;
        /// <summary>
        /// IconIndex is 3 until it is set.
        /// </summary>
        private int icon = 3;
        /// <summary>
        /// Every element must be a Category, because Flush and Dispose cast each one to Category
        /// while iterating.
        /// </summary>
        private ArrayList categories = new ArrayList(); //Category[]
        private object owner = null;
        private bool supportBrowsing = false;

        public bool Loaded
        {
            get
            {
                return loaded;
            }
            set
            {
                loaded = value;
            }
        }

        public object Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public bool SupportBrowsing
        {
            get
            {
                return supportBrowsing;
            }
            set
            {
                supportBrowsing = value;
            }
        }

        public virtual void Update()
        {
        }

        public event EventHandler CategoryChanged;

        public void OnCategoryChanged()
        {
            if (this.CategoryChanged != null)
                this.CategoryChanged(this, null);
        }

        public int IconIndex
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        public ILoader Loader
        {
            get
            {
                return loader;
            }
            set
            {
                this.loader = value;
            }
        }

        public Control Control
        {
            get
            {
                return this.control;
            }
            set
            {
                this.control = value;
            }

        }

        /// <summary>
        /// Name and Data have no setters; only the constructor assigns them.
        /// </summary>
        public object Data 
        {
            get
            {
                return this.data;
            }
        }


        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public ArrayList Categories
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


		/// <summary>
		/// Initializes a new instance of the Category class.
		/// </summary>
		public Category(string name, Control control, object data, ILoader loader)
		{
            this.control = control;
            this.data = data;
            this.name = name;
            this.loader = loader;
		}

		/// <summary>
		/// Flushes this category's loader first and then each child in list order; a null loader is
		/// skipped, but the children are still flushed.
		/// </summary>
		public void Flush()
		{
			if (loader != null)
				loader.Flush();
			foreach (Category category in this.categories)
				category.Flush();
		}

        bool bDisposed = false;
        /// <summary>
        /// bDisposed makes later calls do nothing. The first call disposes the control and every
        /// child, empties the list, and drops the owner, control and loader references.
        /// </summary>
        public virtual void Dispose()
        {
            if (!bDisposed)
            {
                if (control != null)
                {
                    control.Dispose();
                }
                foreach (Category category in categories)
                {
                    category.Dispose();
                }
                categories.Clear();
                owner = null;
                control = null;
                loader = null;
                bDisposed = true;
            }

        }
	}
}
