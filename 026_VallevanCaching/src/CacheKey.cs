using System;
using System.Globalization;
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
			StringBuilder key = new StringBuilder();
			AppendValue(key, dataSetName);
			key.Append('|');
			AppendValue(key, fillMethod);
			// Every text is written as type name, length and text, and every list starts with its count,
			// so name "Orders", method "FillBy", parameter "Id" and value 7 unpaged give the key
			// "System.String:6:Orders|System.String:6:FillBy|1|System.String:2:Id|1|System.Int32:1:7|0|0".
			key.Append('|').Append(parameterNames.Length);
			for (int i = 0; i < parameterNames.Length; i++) 
			{
				key.Append('|');
				AppendValue(key, parameterNames[i]);
			}
			key.Append('|').Append(parameterValues.Length);
			for (int i = 0; i < parameterValues.Length; i++) 
			{
				key.Append('|');
				object obj = parameterValues[i];
				// Array values start with their count and are joined with '-'. A null element or
				// value is written as '~'.
				if (obj is Array) 
				{
					Array array = (Array)obj;
					key.Append('[').Append(array.Length).Append(':');
					foreach(object element in array) 
					{
						AppendValue(key, element);
						key.Append('-');
					}
				} 
				else 
				{
					// Values are written with their type and an invariant, round-trip text.
					AppendValue(key, obj);
				}
			}

			key.Append('|').Append(startRow.ToString()).Append('|').Append(maxRows.ToString());
			m_Key = key.ToString();
		}

		private static void AppendValue(StringBuilder key, object value)
		{
			if (value == null)
			{
				key.Append('~');
				return;
			}
			Array array = value as Array;
			if (array != null)
			{
				key.Append('[').Append(array.Length).Append(':');
				foreach (object element in array)
				{
					AppendValue(key, element);
					key.Append('-');
				}
				return;
			}
			string text;
			if (value is DateTime)
				text = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			else if (value is DateTimeOffset)
				text = ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
			else if (value is double)
				text = ((double)value).ToString("R", CultureInfo.InvariantCulture);
			else if (value is float)
				text = ((float)value).ToString("R", CultureInfo.InvariantCulture);
			else
				text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
			key.Append(value.GetType().FullName).Append(':').Append(text.Length).Append(':').Append(text);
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
