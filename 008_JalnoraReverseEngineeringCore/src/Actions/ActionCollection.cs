/*
 * Typed list of analysis steps built on CollectionBase. Items keep their insertion order unless a
 * position is given.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	public class ActionCollection : CollectionBase
	{
		public void Add(Action action)
		{
			List.Add(action);
		}

		/// <summary>
		/// Inserts at position; a negative position appends.
		/// </summary>
		public void Add(Action action, int position)
		{
			// A position past the end also appends. With 3 items, position 5 goes to index 3, the
			// same as position 3.
			if (position < 0 || position > List.Count)
				List.Add(action);
			else
				List.Insert(position, action);
		}

		public void AddRange(ActionCollection actions)
		{
			if (actions == null)
				return;
			foreach (Action action in actions)
				List.Add(action);
		}

		public Action this[int index]
		{
			get { return (Action)List[index]; }
			set { List[index] = value; }
		}
	}
}
