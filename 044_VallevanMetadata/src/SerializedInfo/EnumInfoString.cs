/*
 * Serializable holder for an enumeration's description length, CLR type name and value list. All
 * three are set only by the three-argument constructor; the parameterless one leaves an empty
 * list.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata.SerializedInfo
{
	[Serializable]
	public class EnumInfoString
	{
		public EnumInfoString()
		{
		}

		public EnumInfoString(int descriptionLength, string clrType, ArrayList enumValuesList)
		{
			this.m_DescriptionLength = descriptionLength;
			this.m_ClrType = clrType;
			this.m_EnumValuesList = enumValuesList;
		}

		private int m_DescriptionLength;

		private string m_ClrType;

		private ArrayList m_EnumValuesList = new ArrayList();

		public int DescriptionLength
		{
			get
			{
				return m_DescriptionLength;
			}
		}

		public string ClrType
		{
			get
			{
				return m_ClrType;
			}
		}
		
		public ArrayList EnumValuesList
		{
			get
			{
				return m_EnumValuesList;
			}
		}
	}
}
