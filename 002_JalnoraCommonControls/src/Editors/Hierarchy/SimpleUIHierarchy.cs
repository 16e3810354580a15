using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jalnora.Common.Helpers.Hierarchy;

namespace Jalnora.Common.Controls.Editors.Hierarchy
{
	/// <summary>
	/// One icon per item kind; an item whose kind has no icon gets the first one.
	/// </summary>
	public class SimpleUIHierarchy : IUIHierarchy
	{
		private ImageList imageList = new ImageList();
		private Dictionary<string, int> indexes = new Dictionary<string, int>();

		public void Add(string kind, Icon image)
		{
			indexes[kind] = imageList.Images.Count;
			imageList.Images.Add(image);
		}

		public ImageList ImageList
		{
			get { return imageList; }
		}

		public int GetImageIndex(IHierarchyItem item)
		{
			int index;
			if (item != null && item.Kind != null && indexes.TryGetValue(item.Kind, out index))
				return index;
			return 0;
		}
	}
}
