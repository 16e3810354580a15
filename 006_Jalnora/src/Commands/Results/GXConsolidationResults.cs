/*
 * Collects per-object consolidation results, each holding the object's class, an Ok, Warnings or
 * Errors outcome and the parsed XML detail. The collection reports whether any result has errors
 * and joins their error text.
 */
using System.Collections;
using System.Xml;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands.Results
{
	public class GXConsolidationResults : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		/// <summary>
		/// True as soon as any entry is Errors; false for an empty list.
		/// </summary>
		public bool HasErrors
		{
			get 
			{
				foreach (GXConsolidationResult res in this)
				{
					if (res.Result == GXConsolidationResult.ResultType.Errors) return true;
				}
				return false;
			}
		}

		public string ErrorString
		{
			get
			{
				string res = "";
				foreach (GXConsolidationResult r in this)
				{
					if (r.Result == GXConsolidationResult.ResultType.Errors)
						res += r.ErrorString;
				}
				return res;
			}
		}
		internal void Add(GXConsolidationResult item)
		{
			m_List.Add(item);
		}

		public int Count
		{
			get {return m_List.Count;}
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	public class GXConsolidationResult
	{
		public enum ResultType{Ok, Warnings, Errors}

		ResultType m_Result;
		GXClass m_ObjectClass;
		XmlDocument m_Document;

		/// <summary>
		/// The XML is parsed here, so malformed text throws at construction.
		/// </summary>
		internal GXConsolidationResult(GXClass objCls, ResultType result, string xmlText)
		{
			m_ObjectClass = objCls;
			m_Result = result;
			m_Document = new XmlDocument();
			m_Document.XmlResolver = null;
			m_Document.LoadXml(xmlText);
		}

		public GXClass ObjectClass
		{
			get{return m_ObjectClass;}
		}
		public ResultType Result
		{
			get{return m_Result;}
		}
		/// <summary>
		/// Text of the first Name node anywhere in the document, or empty if there is none.
		/// </summary>
		public string ObjectName
		{
			get
			{
				if (m_Document.SelectNodes("//Name").Count > 0)
					return m_Document.SelectNodes("//Name")[0].InnerText;
				return "";
			}
		}
		/// <summary>
		/// A class prefix P with the name 'Customer' gives 'P:Customer'; a result with no name
		/// gives an empty string.
		/// </summary>
		public string ObjectCompleteName
		{
			get
			{
				if (ObjectName != "")
					return string.Format("{0}:{1}", KnowledgeBase.KnowledgeBase.Helper.GetObjectClassPrefix(ObjectClass), ObjectName);
				return "";
			}
		}
		/// <summary>
		/// Only for Errors results: every Name node as an 'Object name: ...' line, then every Error
		/// node as a '- ...' line. Other results give an empty string.
		/// </summary>
		internal string ErrorString
		{
			get
			{
				string res = "";
				if (Result == ResultType.Errors)
				{
					foreach (XmlNode node in m_Document.SelectNodes("//Name"))
					{
						res += string.Format("Object name: {0}\n", node.InnerText);
					}
					foreach (XmlNode node in m_Document.SelectNodes("//Error"))
					{
						res += string.Format("- {0}\n", node.InnerText);
					}
				}
				return res;
			}
		}
	}
}
