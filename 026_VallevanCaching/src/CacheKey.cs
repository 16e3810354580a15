using System;
using System.Text;

namespace Vallevan.Caching
{
	/// <summary>
	/// Key of a cached dataset.
	/// </summary>
	[Serializable] 
	class CacheKey 
	{
		private string m_Key;
		private string m_DataSetName;
		private string m_FillMethod;
		private string[] m_ParameterNames;
		private object[] m_ParameterValues;
		private FillMethod m_FillMethodType;
		private int m_StartRow;
		private int m_MaxRows;

		public CacheKey(string dataSetName, string fillMethod, FillMethod fillMethodType, string[] parameterNames, object[] parameterValues, int startRow, int maxRows) 
		{
			m_DataSetName = dataSetName;
			m_FillMethod = fillMethod;
			m_ParameterNames = parameterNames;
			m_ParameterValues = parameterValues;
			m_FillMethodType = fillMethodType;
			m_StartRow = startRow;
			m_MaxRows = maxRows;

			// Build a String representation
			StringBuilder key = new StringBuilder(dataSetName).Append(fillMethod);
			// For example, name "Orders", method "FillBy", parameter "Id" and value 7 unpaged give
			// the key "OrdersFillBy|Id|7|0|0".
			for (int i = 0; i < parameterNames.Length; i++) 
			{
				key.Append('|').Append(parameterNames[i]);
			}
			for (int i = 0; i < parameterValues.Length; i++) 
			{
				key.Append('|');
				object obj = parameterValues[i];
				// Array values are joined with '-', so the array {1,2} becomes "1-2-". A null
				// element or value throws here.
				if (obj is Array) 
				{
					Array array = (Array)obj;
					foreach(object element in array) 
					{
						key.Append(element.ToString()).Append('-');
					}
				} 
				else 
				{
					// Values are written with ToString, so two different values with the same text
					// produce the same key.
					key.Append(obj.ToString());
				}
			}

			key.Append('|').Append(startRow.ToString()).Append('|').Append(maxRows.ToString());
			m_Key = key.ToString();
		}

		public string DataSetName
		{
			get
			{
				return m_DataSetName;
			}
		}

	    public string FillMethod
		{
			get
			{
				return m_FillMethod;
			}
		}

	    public string[] ParameterNames
		{
			get
			{
				return m_ParameterNames;
			}
		}
	    public object[] ParameterValues
		{
			get
			{
				return m_ParameterValues;
			}
		}

		public string Key
		{
			get
			{
				return m_Key;
			}
		}

		public FillMethod FillMethodType
		{
			get
			{
				return m_FillMethodType;
			}
		}

		public int StartRow
		{
			get
			{
				return m_StartRow;
			}
		}

		public int MaxRows
		{
			get
			{
				return m_MaxRows;
			}
		}
	}
}
