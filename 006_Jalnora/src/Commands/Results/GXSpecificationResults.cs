/*
 * Gathers specification results, each pointing at an XML file under the knowledge base folder that
 * is loaded on first use. The collection folds the separate outcomes into one ResultType. It can
 * also merge every object's XML into a single ObjSpecs document headed by a gxpath element.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands.Results
{
	public class GXSpecificationResults : IEnumerable
	{
		/// <summary>
		/// Error (0) wins outright; otherwise the highest-valued outcome is kept. Equal, OkWarnings
		/// and Ok give OkWarnings, and an empty list gives Ok.
		/// </summary>
		public GXSpecificationResult.ResultType Result()
		{
			GXSpecificationResult.ResultType result = GXSpecificationResult.ResultType.Ok;
			foreach (GXSpecificationResult r in this)
			{
				// Once Error has been taken, later entries are ignored.
				if (result != GXSpecificationResult.ResultType.Error)
				{
					if (((int)r.Result == 0) || (r.Result > result))
					{
                        result = r.Result;
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Calcula el contenido de un xml con todos los objetos especificados.
        /// </summary>
        /// <param name="gxPathValue">Gxpath a agregar en el xml resultante</param>
        public XmlDocument GetXmlDocument(string gxPathValue)
        {
            return MakeXmlDocument(this, gxPathValue);
        }

        /// <summary>
        /// Calcula el contenido de un xml con todos los objetos especificados.
        /// </summary>
        /// <param name="items">Colección de especificaciones</param>
        /// <param name="gxPathValue">Gxpath a agregar en el xml resultante</param>
        /// <returns></returns>
        public static XmlDocument MakeXmlDocument(IEnumerable items, string gxPathValue)
        {
            // Every item must be a GXSpecificationResult, or the cast throws; each item's file is
            // loaded if it is not already cached.
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateElement("ObjSpecs"));

            XmlElement gxpathEl = d.CreateElement("gxpath");
            gxpathEl.InnerText = gxPathValue;
            d.DocumentElement.AppendChild(gxpathEl);

            foreach (GXSpecificationResult objSpec in items)
            {
                XmlDocument sDoc = objSpec.GetXmlDocument();
                // Copies the item's root element by name and inner XML, because a node from
                // another XmlDocument cannot be appended directly; attributes on that root are not
                // carried over.
                XmlElement sEl = d.CreateElement(sDoc.DocumentElement.Name);
                sEl.InnerXml = sDoc.DocumentElement.InnerXml;
                d.DocumentElement.AppendChild(sEl);
            }

            return d;
        }

        private ArrayList m_List = new ArrayList();

		internal void Add(GXSpecificationResult res)
		{
			m_List.Add(res);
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

	public class GXSpecificationResult
	{
		Jalnora.KnowledgeBase.KnowledgeBase m_KB;
		int m_ObjId;
		ResultType m_Result;
		string m_XmlFile;
		XmlDocument m_Document;

		public enum ResultType{Error = 0, Ok = 1, Equal = 2, EqualWarnings = 3, OkWarnings = 4}

		public GXSpecificationResult(Jalnora.KnowledgeBase.KnowledgeBase kb)
		{
			m_KB = kb;
		}

		public int ObjId
		{
			get{return m_ObjId;}
			set{m_ObjId = value;}
		}
		public string ObjName
		{
			// Loads the XML if needed; a document without /ObjectSpec/Object/ObjName throws
			// NullReferenceException.
			get{return GetXmlDocument().SelectSingleNode("/ObjectSpec/Object/ObjName").InnerText;}
		}
		public ResultType Result
		{
			get{return m_Result;}
			set{m_Result = value;}
		}
		internal string XmlFile
		{
			get{return m_XmlFile;}
			set{m_XmlFile = value;}
		}

		/// <summary>
		/// Reads the file under the knowledge base path once, decodes it with the system default
		/// encoding and caches the parsed document; a missing file throws because of FileMode.Open.
		/// </summary>
		public XmlDocument GetXmlDocument()
		{
			if (m_Document == null)
			{
				FileStream fs = new FileStream(Path.Combine(m_KB.Path, XmlFile), System.IO.FileMode.Open);
				string str = (new StreamReader(fs, System.Text.Encoding.Default)).ReadToEnd();

				m_Document = new XmlDocument();
				m_Document.XmlResolver = null;
				m_Document.LoadXml(str);

				fs.Close();
			}
			return m_Document;
		}
	}
}
