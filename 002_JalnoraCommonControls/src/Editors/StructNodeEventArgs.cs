using System;
using System.Collections;
using System.Collections.Generic;

namespace Jalnora.Common.Controls.Editors
{
	public class StructNodeEventArgs : EventArgs
	{
		private StructNode node;

		public StructNodeEventArgs(StructNode node)
		{
			this.node = node;
		}

		public StructNode Node
		{
			get { return node; }
		}
	}

	public class StructNodeColumnEventArgs : StructNodeEventArgs
	{
		private string column;
		private object value;

		public StructNodeColumnEventArgs(StructNode node, string column, object value) : base(node)
		{
			this.column = column;
			this.value = value;
		}

		public string Column
		{
			get { return column; }
		}

		public object Value
		{
			get { return value; }
		}
	}

	/// <summary>
	/// The selected nodes; DataItems holds the object each of them edits.
	/// </summary>
	public class StructNodesEventArgs : EventArgs
	{
		private List<StructNode> nodes = new List<StructNode>();

		public StructNodesEventArgs(IEnumerable<StructNode> nodes)
		{
			if (nodes != null)
				this.nodes.AddRange(nodes);
		}

		public IList<StructNode> Nodes
		{
			get { return nodes; }
		}

		public ArrayList DataItems
		{
			get
			{
				ArrayList items = new ArrayList();
				foreach (StructNode node in nodes)
				{
					if (node != null && node.PropertiesObject != null)
						items.Add(node.PropertiesObject);
				}
				return items;
			}
		}
	}
}
