// Stand-in for Infragistics' tab control (Infragistics.Win.UltraWinTabControl): tabs over a WinForms TabControl, each showing its page control; only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabControl : UserControl, ISupportInitialize
	{
		private TabControl tabs;
		private TabsCollection tabsCollection;
		private UltraTabSharedControlsPage sharedControlsPage;
		private DefaultableBoolean showTabListButton;
		private ViewStyle viewStyle;
		private int previousIndex = -1;

		public event ActiveTabChangedEventHandler ActiveTabChanged;

		public UltraTabControl()
		{
			tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			tabs.SelectedIndexChanged += new EventHandler(tabs_SelectedIndexChanged);
			Controls.Add(tabs);
			tabsCollection = new TabsCollection(this);
		}

		public TabsCollection Tabs
		{
			get { return tabsCollection; }
		}

		public UltraTabSharedControlsPage SharedControlsPage
		{
			get { return sharedControlsPage; }
			set
			{
				sharedControlsPage = value;
				// Hiding this page means its controls never show, whereas in Infragistics the
				// controls on the shared page appear on every tab.
				if (value != null)
					value.Visible = false;
			}
		}

		public DefaultableBoolean ShowTabListButton
		{
			get { return showTabListButton; }
			set { showTabListButton = value; }
		}

		public ViewStyle ViewStyle
		{
			get { return viewStyle; }
			set { viewStyle = value; }
		}

		internal void AddTab(UltraTab tab)
		{
			// The caption is copied once here, so setting UltraTab.Text later leaves the tab
			// unchanged, unlike Infragistics.
			TabPage page = new TabPage(tab.Text);
			if (tab.TabPage != null)
			{
				tab.TabPage.Dock = DockStyle.Fill;
				page.Controls.Add(tab.TabPage);
			}
			tabs.TabPages.Add(page);
			if (previousIndex < 0)
				previousIndex = 0;
		}

		private void tabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			int current = tabs.SelectedIndex;
			UltraTab previous = previousIndex >= 0 && previousIndex < tabsCollection.Count ? tabsCollection[previousIndex] : null;
			previousIndex = current;
			if (ActiveTabChanged != null && current >= 0)
				ActiveTabChanged(this, new ActiveTabChangedEventArgs(tabsCollection[current], previous));
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class TabsCollection : CollectionBase
	{
		private UltraTabControl owner;

		internal TabsCollection(UltraTabControl owner)
		{
			this.owner = owner;
		}

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab tab in tabs)
			{
				List.Add(tab);
				owner.AddTab(tab);
			}
		}

		public UltraTab this[int index]
		{
			get { return (UltraTab)List[index]; }
		}
	}

	public class ActiveTabChangedEventArgs : EventArgs
	{
		private UltraTab tab;
		private UltraTab previousActiveTab;

		public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previousActiveTab)
		{
			this.tab = tab;
			this.previousActiveTab = previousActiveTab;
		}

		public UltraTab Tab
		{
			get { return tab; }
		}

		public UltraTab PreviousActiveTab
		{
			get { return previousActiveTab; }
		}
	}

	public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

	public enum ViewStyle {Default, Standard, Office2003}
}
