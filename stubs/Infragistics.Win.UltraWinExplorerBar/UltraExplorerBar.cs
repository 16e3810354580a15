// Stand-in for Infragistics' explorer bar (Infragistics.Win.UltraWinExplorerBar): a vertical bar of
// groups of clickable items, drawn with a header label per group and a link per item; only the
// members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class UltraExplorerBar : Panel
	{
		private UltraExplorerBarGroupsCollection m_Groups;

		public event ItemClickEventHandler ItemClick;
		public event GroupEventHandler GroupClick;

		public UltraExplorerBar()
		{
			m_Groups = new UltraExplorerBarGroupsCollection(this);
			AutoScroll = true;
			BackColor = Color.WhiteSmoke;
		}

		public UltraExplorerBarGroupsCollection Groups
		{
			get { return m_Groups; }
		}

		internal void Relayout()
		{
			SuspendLayout();
			Controls.Clear();
			List<Control> rows = new List<Control>();
			foreach (UltraExplorerBarGroup group in m_Groups)
			{
				if (!group.Visible)
					continue;
				Label header = new Label();
				header.Text = group.Text;
				header.Font = new Font(Font, FontStyle.Bold);
				header.BackColor = Color.LightSteelBlue;
				header.Height = 22;
				header.TextAlign = ContentAlignment.MiddleLeft;
				header.Enabled = group.Enabled;
				UltraExplorerBarGroup clicked = group;
				// A header click only raises GroupClick, and the group's items stay shown, unlike
				// Infragistics, where a group header click in the explorer-bar style expands or
				// collapses the group.
				header.Click += delegate { OnGroupClick(clicked); };
				rows.Add(header);
				foreach (UltraExplorerBarItem item in group.Items)
				{
					if (!item.Visible)
						continue;
					// Each item is drawn as a plain link with no image, unlike Infragistics, which
					// draws an item's image from the bar's image lists.
					LinkLabel link = new LinkLabel();
					link.Text = "    " + item.Text;
					link.LinkArea = new LinkArea(4, item.Text.Length);
					link.Name = item.Key;
					link.Height = 20;
					link.Enabled = item.Enabled && group.Enabled;
					UltraExplorerBarItem target = item;
					link.LinkClicked += delegate { OnItemClick(target); };
					rows.Add(link);
				}
			}
			rows.Reverse();
			foreach (Control row in rows)
			{
				row.Dock = DockStyle.Top;
				Controls.Add(row);
			}
			ResumeLayout();
		}

		protected virtual void OnItemClick(UltraExplorerBarItem item)
		{
			if (ItemClick != null)
				ItemClick(this, new ItemEventArgs(item));
		}

		protected virtual void OnGroupClick(UltraExplorerBarGroup group)
		{
			if (GroupClick != null)
				GroupClick(this, new GroupEventArgs(group));
		}
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	public delegate void GroupEventHandler(object sender, GroupEventArgs e);

	public class ItemEventArgs : EventArgs
	{
		private UltraExplorerBarItem m_Item;

		public ItemEventArgs(UltraExplorerBarItem item)
		{
			m_Item = item;
		}

		public UltraExplorerBarItem Item
		{
			get { return m_Item; }
		}
	}

	public class GroupEventArgs : EventArgs
	{
		private UltraExplorerBarGroup m_Group;

		public GroupEventArgs(UltraExplorerBarGroup group)
		{
			m_Group = group;
		}

		public UltraExplorerBarGroup Group
		{
			get { return m_Group; }
		}
	}

	/// <summary>
	/// Base of groups and items: a change of what is shown redraws the bar that holds it.
	/// </summary>
	public abstract class UltraExplorerBarElement
	{
		private string m_Key;
		private string m_Text;
		private bool m_Visible = true;
		private bool m_Enabled = true;

		protected UltraExplorerBarElement(string key, string text)
		{
			m_Key = key;
			m_Text = text;
		}

		public string Key
		{
			get { return m_Key; }
		}

		public string Text
		{
			get { return m_Text; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; Changed(); }
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; Changed(); }
		}

		public abstract UltraExplorerBar ExplorerBar { get; }

		protected void Changed()
		{
			if (ExplorerBar != null)
				ExplorerBar.Relayout();
		}
	}

	public class UltraExplorerBarGroup : UltraExplorerBarElement
	{
		private UltraExplorerBarItemsCollection m_Items;
		internal UltraExplorerBar m_ExplorerBar;

		public UltraExplorerBarGroup(string key, string text)
			: base(key, text)
		{
			m_Items = new UltraExplorerBarItemsCollection(this);
		}

		public UltraExplorerBarItemsCollection Items
		{
			get { return m_Items; }
		}

		public override UltraExplorerBar ExplorerBar
		{
			get { return m_ExplorerBar; }
		}
	}

	public class UltraExplorerBarItem : UltraExplorerBarElement
	{
		internal UltraExplorerBarGroup m_Group;

		public UltraExplorerBarItem(string key, string text)
			: base(key, text)
		{
		}

		public override UltraExplorerBar ExplorerBar
		{
			get { return m_Group == null ? null : m_Group.ExplorerBar; }
		}
	}

	public partial class UltraExplorerBarGroupsCollection : IEnumerable
	{
		private UltraExplorerBar m_ExplorerBar;
		private List<UltraExplorerBarGroup> m_Groups = new List<UltraExplorerBarGroup>();

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar explorerBar)
		{
			m_ExplorerBar = explorerBar;
		}

		public UltraExplorerBarGroup Add(string key, string text)
		{
			return Add(new UltraExplorerBarGroup(key, text));
		}

		public UltraExplorerBarGroup Add(UltraExplorerBarGroup group)
		{
			group.m_ExplorerBar = m_ExplorerBar;
			m_Groups.Add(group);
			m_ExplorerBar.Relayout();
			return group;
		}

		public void Remove(UltraExplorerBarGroup group)
		{
			m_Groups.Remove(group);
			group.m_ExplorerBar = null;
			m_ExplorerBar.Relayout();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Groups.ToArray().GetEnumerator();
		}
	}

	public class UltraExplorerBarItemsCollection : IEnumerable
	{
		private UltraExplorerBarGroup m_Group;
		private List<UltraExplorerBarItem> m_Items = new List<UltraExplorerBarItem>();

		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
		{
			m_Group = group;
		}

		public UltraExplorerBarItem Add(string key, string text)
		{
			return Add(new UltraExplorerBarItem(key, text));
		}

		public UltraExplorerBarItem Add(UltraExplorerBarItem item)
		{
			item.m_Group = m_Group;
			m_Items.Add(item);
			if (m_Group.ExplorerBar != null)
				m_Group.ExplorerBar.Relayout();
			return item;
		}

		public void Remove(UltraExplorerBarItem item)
		{
			m_Items.Remove(item);
			if (m_Group.ExplorerBar != null)
				m_Group.ExplorerBar.Relayout();
			item.m_Group = null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.ToArray().GetEnumerator();
		}
	}
}
