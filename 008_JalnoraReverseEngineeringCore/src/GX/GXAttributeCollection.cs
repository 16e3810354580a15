using System.Collections;
using Jalnora.ReverseEngineering.Config.Util;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXAttributeCollection : CollectionBase
	{
		public void Add(GXAttribute att)
		{
			List.Add(att);
		}

		public void AddRange(GXAttributeCollection atts)
		{
			if (atts == null)
				return;
			foreach (GXAttribute att in atts)
				List.Add(att);
		}

		/// <summary>
		/// The attribute with that name, in any letter case; null when there is none.
		/// </summary>
		public GXAttribute Get(string name)
		{
			foreach (GXAttribute att in List)
			{
				if (StringUtil.EqualsIgnoreCase(att.Name, name))
					return att;
			}
			return null;
		}

		public GXAttribute this[int index]
		{
			get { return (GXAttribute)List[index]; }
			set { List[index] = value; }
		}
	}
}
