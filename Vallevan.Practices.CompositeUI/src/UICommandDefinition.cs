using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// A command as a menu, tool bar or task panel entry: its command id, caption and the site it goes
	/// to. A group is an entry that holds others: their site is the group's site plus "." plus its id.
	/// The permission, when not empty, must be granted for the entry to be shown.
	/// </summary>
	public class UICommandDefinition
	{
		private string m_Id;
		private string m_Caption;
		private string m_Site;
		private bool m_IsGroup;
		private int m_Order = -1;
		private Icon m_Image;
		private Keys? m_Shortcut;
		private string m_Permission = "";

		public UICommandDefinition(string id, string caption, string site, bool isGroup)
		{
			m_Id = id;
			m_Caption = caption;
			m_Site = site;
			m_IsGroup = isGroup;
		}

		public UICommandDefinition(string id, string caption, string site, int order, Keys? shortcut)
			: this(id, caption, site, order, shortcut, "")
		{
		}

		public UICommandDefinition(string id, string caption, string site, int order, Keys? shortcut, string permission)
			: this(id, caption, site, false)
		{
			m_Order = order;
			m_Shortcut = shortcut;
			m_Permission = permission;
		}

		public UICommandDefinition(string id, string caption, string site, Icon image, Keys? shortcut)
			: this(id, caption, site, image, shortcut, "")
		{
		}

		public UICommandDefinition(string id, string caption, string site, Icon image, Keys? shortcut, string permission)
			: this(id, caption, site, false)
		{
			m_Image = image;
			m_Shortcut = shortcut;
			m_Permission = permission;
		}

		public string Id { get { return m_Id; } }
		public string Caption { get { return m_Caption; } }
		public string Site { get { return m_Site; } }
		public bool IsGroup { get { return m_IsGroup; } }
		public int Order { get { return m_Order; } }
		public Icon Image { get { return m_Image; } }
		public Keys? Shortcut { get { return m_Shortcut; } }
		public string Permission { get { return m_Permission; } }
	}
}
