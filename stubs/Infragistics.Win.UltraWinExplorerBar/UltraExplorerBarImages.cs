// Stand-in for Infragistics' explorer bar (Infragistics.Win.UltraWinExplorerBar): the image lists of the bar, clearing its groups and the check-state event; only the members this project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemEventArgs e);

	public partial class UltraExplorerBar : ISupportInitialize
	{
		private ImageList imageListLarge;
		private ImageList imageListSmall;

		/// <summary>
		/// Items here are links, which have no check state, so this is never raised.
		/// </summary>
		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

		public ImageList ImageListLarge
		{
			get { return imageListLarge; }
			set { imageListLarge = value; }
		}

		public ImageList ImageListSmall
		{
			get { return imageListSmall; }
			set { imageListSmall = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public partial class UltraExplorerBarGroupsCollection
	{
		public void Clear()
		{
			foreach (UltraExplorerBarGroup group in m_Groups)
				group.m_ExplorerBar = null;
			m_Groups.Clear();
			m_ExplorerBar.Relayout();
		}
	}
}
