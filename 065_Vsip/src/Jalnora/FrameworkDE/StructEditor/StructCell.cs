using System;

namespace Jalnora.Common.Controls.Editors
{
	/// <summary>
	/// A cell within the StructEditor.
	/// </summary>
	public class StructCell
	{
		private string m_Text = "";
		private StructNode m_Node;
		private object m_Data;
		private int m_Index;

		public string Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				// Setting the same text again returns before validation and before
				// AfterTextChange.
				if (m_Text == value)
					return;
			 
				// Check if we allow this change
				if (m_Node.ValidateTextChange(this, value))
				{
					m_Text = value;
				}

				// Call after so that node can update other cells due to this change
				m_Node.AfterTextChange(this);
			}
		}

		public int Index
		{
			get { return m_Index; }
		}

		public object Data
		{
			get
			{
				return m_Data;
			}
			set 
			{
 
				// Unlike Text, there is no equality check, so every set validates and calls
				// AfterDataChange.
				if (m_Node.ValidateDataChange(this, value))
				{
					m_Data = value;
				}
				m_Node.AfterDataChange(this);
			}
		}

		/// <summary>
		/// Must run before Text or Data is set, because both setters call into the node.
		/// </summary>
		internal void Initialize(StructNode node, int index)
		{
			m_Node = node;
			m_Index = index;
			m_Text = "";
		}
		
		public override string ToString()
		{
			return Text;
		}
	}

	public class StructPosition
	{
		private RefTypeEnum m_RefType;
		private StructNode m_Node;

		public StructPosition(RefTypeEnum reftype, StructNode node)
		{
			m_RefType = reftype;
			m_Node = node;
		}

		public RefTypeEnum RefType
		{
			get { return m_RefType; }
		}

		public StructNode RefNode
		{
			get { return m_Node; }
		}
	}
}
