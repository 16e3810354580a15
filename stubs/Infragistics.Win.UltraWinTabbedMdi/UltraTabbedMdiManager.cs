// Stand-in for Infragistics' tabbed MDI manager (Infragistics.Win.UltraWinTabbedMdi): the MDI children of the parent form, one tab each in a single tab group, shown maximized; only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);

	public class MdiTabEventArgs : EventArgs
	{
		private MdiTab tab;

		public MdiTabEventArgs(MdiTab tab)
		{
			this.tab = tab;
		}

		public MdiTab Tab
		{
			get { return tab; }
		}
	}

	/// <summary>
	/// No tab strip is drawn in this stub: each child form is simply maximized inside the parent,
	/// and one tab group holds every tab. Infragistics shows a tab for each child and lets the tabs
	/// be split into several groups.
	/// </summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		private Form mdiParent;
		private bool supportThemes = true;
		/// <summary>
		/// TabSettings and SupportThemes are only stored here and change nothing on screen, unlike
		/// Infragistics, which draws the tabs with them.
		/// </summary>
		private TabSettings tabSettings = new TabSettings();
		private MdiTabGroup tabGroup = new MdiTabGroup();
		private MdiTab activeTab;

		public event MdiTabEventHandler TabSelected;

		public UltraTabbedMdiManager()
		{
		}

		public UltraTabbedMdiManager(IContainer container)
		{
			container.Add(this);
		}

		public Form MdiParent
		{
			get { return mdiParent; }
			set
			{
				if (mdiParent != null)
					mdiParent.MdiChildActivate -= new EventHandler(mdiParent_MdiChildActivate);
				mdiParent = value;
				if (mdiParent != null)
					mdiParent.MdiChildActivate += new EventHandler(mdiParent_MdiChildActivate);
			}
		}

		public bool SupportThemes
		{
			get { return supportThemes; }
			set { supportThemes = value; }
		}

		public TabSettings TabSettings
		{
			get { return tabSettings; }
		}

		/// <summary>
		/// The tab of the active child form; null when no child is open.
		/// </summary>
		public MdiTab ActiveTab
		{
			get { return activeTab; }
		}

		private void mdiParent_MdiChildActivate(object sender, EventArgs e)
		{
			Form child = mdiParent.ActiveMdiChild;
			if (child == null)
			{
				activeTab = null;
				return;
			}
			MdiTab tab = tabGroup.Tabs.Find(child);
			if (tab == null)
			{
				tab = new MdiTab(child, tabGroup);
				tabGroup.Tabs.Add(tab);
				child.FormClosed += new FormClosedEventHandler(child_FormClosed);
				child.Shown += new EventHandler(child_Shown);
				child.WindowState = FormWindowState.Maximized;
			}
			activeTab = tab;
			if (TabSelected != null)
				TabSelected(this, new MdiTabEventArgs(tab));
		}

		private void child_Shown(object sender, EventArgs e)
		{
			((Form)sender).WindowState = FormWindowState.Maximized;
		}

		private void child_FormClosed(object sender, FormClosedEventArgs e)
		{
			MdiTab tab = tabGroup.Tabs.Find((Form)sender);
			tabGroup.Tabs.Remove(tab);
			if (activeTab == tab)
				activeTab = null;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class TabSettings
	{
		private Appearance tabAppearance = new Appearance();
		private Appearance activeTabAppearance = new Appearance();

		public Appearance TabAppearance
		{
			get { return tabAppearance; }
			set { tabAppearance = value; }
		}

		public Appearance ActiveTabAppearance
		{
			get { return activeTabAppearance; }
			set { activeTabAppearance = value; }
		}
	}

	public class MdiTab
	{
		private Form form;
		private MdiTabGroup tabGroup;

		internal MdiTab(Form form, MdiTabGroup tabGroup)
		{
			this.form = form;
			this.tabGroup = tabGroup;
		}

		public Form Form
		{
			get { return form; }
		}

		public MdiTabGroup TabGroup
		{
			get { return tabGroup; }
		}
	}

	public class MdiTabGroup
	{
		private MdiTabsCollection tabs = new MdiTabsCollection();

		public MdiTabsCollection Tabs
		{
			get { return tabs; }
		}
	}

	public class MdiTabsCollection : CollectionBase
	{
		public MdiTab this[int index]
		{
			get { return (MdiTab)List[index]; }
		}

		internal void Add(MdiTab tab)
		{
			List.Add(tab);
		}

		internal void Remove(MdiTab tab)
		{
			List.Remove(tab);
		}

		internal MdiTab Find(Form form)
		{
			foreach (MdiTab tab in List)
			{
				if (tab.Form == form)
					return tab;
			}
			return null;
		}
	}
}
