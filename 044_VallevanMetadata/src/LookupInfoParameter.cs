/*
 * Holds one lookup parameter: a type string, a value, and the attribute it refers to when it is
 * attribute-typed.
 */
using System;

namespace Vallevan.Metadata
{
	/// <summary>
	/// Summary description for LookupInfoParameter.
	/// </summary>
	[Serializable]
	public class LookupInfoParameter
	{
		private string m_ParameterTypeString;
		private string m_ParameterValue;
		/// <summary>
		/// Left null by both constructors until it is assigned through the setter.
		/// </summary>
		private AttributeItem m_AttributeItem;

		/// <summary> Constructor </summary>
		public LookupInfoParameter():this("", "")
		{
		}

		public LookupInfoParameter(string parameterTypeString, string parameterValue)
		{
			this.m_ParameterTypeString = parameterTypeString;
			this.m_ParameterValue = parameterValue;
		}

		public string ParameterTypeString
		{
			get
			{
				return this.m_ParameterTypeString;
			}
			set
			{
				this.m_ParameterTypeString = value;
			}
		}
		
		public LookupParameterType ParameterType
		{
			get
			{
				// Only the exact lowercase string "attribute" gives Attribute; "Attribute", "" and
				// any other text give Constant.
				if (this.m_ParameterTypeString == "attribute")
					return LookupParameterType.Attribute;
				else
					return LookupParameterType.Constant;
			}
		}

		/// <summary> Return or set the ParameterValue </summary>
		public string ParameterValue
		{
			get
			{
				return this.m_ParameterValue;
			}
			set
			{
				this.m_ParameterValue = value;
			}
		}

		/// <summary> Return or set the AttributeItem </summary>
		public AttributeItem AttributeItem
		{
			get
			{
				return this.m_AttributeItem;
			}
			set
			{
				this.m_AttributeItem = value;
			}
		}
	}
}
