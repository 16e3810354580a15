// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the list of values a drop-down offers; only the members this project calls.
using System.Collections;

namespace Infragistics.Win
{
	public partial class ValueList
	{
		private ValueListItemsCollection items = new ValueListItemsCollection();

		public ValueList()
		{
		}

		public ValueList(int key)
		{
		}

		public ValueListItemsCollection ValueListItems
		{
			get { return items; }
		}
	}

	public class ValueListItemsCollection : CollectionBase
	{
		public void Add(ValueListItem item)
		{
			List.Add(item);
		}

		/// <summary>
		/// Adds an item whose value and text are the value given.
		/// </summary>
		public ValueListItem Add(object dataValue)
		{
			ValueListItem item = new ValueListItem();
			item.DataValue = dataValue;
			List.Add(item);
			return item;
		}

		public ValueListItem this[int index]
		{
			get { return (ValueListItem)List[index]; }
		}
	}
}
