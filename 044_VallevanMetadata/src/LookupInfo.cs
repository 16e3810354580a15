using System;
using System.Collections;

namespace Vallevan.Metadata
{
	/// <summary>
	/// Summary description for LookupInfo.
	/// </summary>
	[Serializable]
	public class LookupInfo
	{
		/// <summary>
		/// Links a lookup to the data provider it reads from, the keys it matches on and the
		/// parameters passed to it.
		/// </summary>
		private string m_Name;
		private string m_DataProvider;
		private ArrayList m_LookupKeys;
		private ArrayList m_LookupParameters;
		private FrameworkObject m_LookupFrameworkObject;
		private ManyToOne m_RelatedManyToOne;

		public LookupInfo() : this("", "")
		{
		}

		public LookupInfo(string name, string dataProvider)
		{
			this.m_Name = name;
			this.m_DataProvider = dataProvider;
			this.m_LookupKeys = new ArrayList();
			this.m_LookupParameters = new ArrayList();
		}

		/// <summary> Return or set the LookupInfo Name </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <summary> Return or set the DataProvider Name </summary>
		public string DataProvider
		{
			get
			{
				return m_DataProvider;
			}
			set
			{
				m_DataProvider = value;
			}
		}

		/// <summary> Return all the LookupKeys found </summary>
		public ArrayList LookupKeys
		{
			get
			{
				return this.m_LookupKeys;
			}
		}

		/// <summary> Return all the Lookup Parameters </summary>
		public ArrayList LookupParameters
		{
			get
			{
				return this.m_LookupParameters;
			}
		}

		/// <summary> Return the LookupFrameworkObject </summary>
		public FrameworkObject DataProviderObject
		{
			get
			{
				return this.m_LookupFrameworkObject;
			}
			set
			{
				this.m_LookupFrameworkObject = value;
			}
		}

		/// <summary> Return the RelatedManyToOne </summary>
		public ManyToOne RelatedManyToOne
		{
			get
			{
				return this.m_RelatedManyToOne;
			}
			set
			{
				 this.m_RelatedManyToOne = value;
			}
		}
		
		/// <summary> Return the Find Attribute By Name in the LookupKeys </summary>
		public AttributeItem FindAttributeByName(string name)
		{
			foreach (AttributeItem attItem in this.LookupKeys)
			{
				if(attItem.Name.ToUpper() == name.ToUpper())
				{
					return attItem;
				}
			}
			return null;
		}

		/// <summary> Return the Find Attribute By Name in the LookupParameters </summary>
		public AttributeItem FindAttributeInParameterByName(string name)
		{
			foreach(LookupInfoParameter parameter in this.LookupParameters)
			{
				if (parameter.ParameterType == LookupParameterType.Attribute && parameter.AttributeItem.Name.ToUpper() == name.ToUpper())
					return parameter.AttributeItem;
			}
			return null;
		}
		
		/// <summary> Return if have Attribute Parameter </summary>
		public bool HasAttributeParameter
		{
			get
			{
				foreach(LookupInfoParameter parameter in this.LookupParameters)
				{
					if (parameter.ParameterType == LookupParameterType.Attribute)
						return true;
				}
				return false;
			}
		}
	}
}
