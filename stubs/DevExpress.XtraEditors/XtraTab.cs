// Stand-in for DevExpress.XtraEditors (DevExpress WinForms editors): the XtraTab tab control over a
// standard TabControl; only the members this project calls.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage
	{
		private bool pageVisible = true;

		/// <summary>
		/// A hidden page is taken out of its tab control and put back when shown again.
		/// </summary>
		public bool PageVisible
		{
			get { return pageVisible; }
			set
			{
				if (pageVisible == value)
					return;
				pageVisible = value;
				if (Owner != null)
				{
					if (value)
						Owner.TabPages.Add(this);
					else
						Owner.TabPages.Remove(this);
				}
			}
		}

		internal XtraTabControl Owner;
	}

	public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
	{
		public BorderStyles BorderStyle;
		public BorderStyles BorderStylePage;
		public string PaintStyleName;
		public DevExpress.Utils.DefaultBoolean ShowHeaderFocus;

		public new XtraTabPageCollection TabPages
		{
			get { return new XtraTabPageCollection(this); }
		}

		public XtraTabPage SelectedTabPage
		{
			get { return (XtraTabPage)SelectedTab; }
			set { SelectedTab = value; }
		}

		/// <summary>
		/// An index past the visible pages selects the last one.
		/// </summary>
		public int SelectedTabPageIndex
		{
			get { return SelectedIndex; }
			set { SelectedIndex = System.Math.Min(value, base.TabPages.Count - 1); }
		}

		internal TabPageCollection BaseTabPages
		{
			get { return base.TabPages; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class XtraTabPageCollection
	{
		private XtraTabControl owner;

		internal XtraTabPageCollection(XtraTabControl owner)
		{
			this.owner = owner;
		}

		public void Add(XtraTabPage page)
		{
			page.Owner = owner;
			owner.BaseTabPages.Add(page);
		}

		public void Remove(XtraTabPage page)
		{
			owner.BaseTabPages.Remove(page);
		}

		public void AddRange(XtraTabPage[] pages)
		{
			foreach (XtraTabPage page in pages)
				Add(page);
		}
	}
}
