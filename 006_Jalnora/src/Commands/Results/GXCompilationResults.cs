/*
 * Loads compilation results from GxPubTmp_1.xml in the knowledge base folder, one
 * GXCompilationResult per /Result/Task node, and sums them up as an overall Success flag and a
 * readable report.
 */
using System.IO;
using System.Collections;
using System.Xml;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands.Results
{
	public class GXCompilationResults : IEnumerable
	{
		private ArrayList m_List = new ArrayList();
		/// <summary>
		/// Private, so instances come only from Load, which fills the list from the file.
		/// </summary>
		GXCompilationResults(){}

		public bool Success
		{
			// True when every task succeeded, and also when there are no tasks at all.
			get
			{
				foreach (GXCompilationResult res in this)
				{
					if (!res.Success) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// One line per task; each failed task is followed by a blank line and its output details.
		/// </summary>
		public string ResultString
		{
			get
			{
				string res = "";
				foreach (GXCompilationResult r in this)
				{
					res += string.Format("Compilation: {0} -- {1}\n", r.TaskName, r.Success ? "Success" : "Error, compiler output follows.");
					if (!r.Success) res += "\n" + r.Details;
				}
				return res;
			}
		}

		void LoadFrom(string kbPath)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			// A missing file or malformed XML throws out of Load.
			document.Load(Path.Combine(kbPath, "GxPubTmp_1.xml"));

			foreach (XmlNode task in document.SelectNodes("/Result/Task"))
			{
				m_List.Add(new GXCompilationResult(task));
			}
		}
		internal static GXCompilationResults Load(string kbPath)
		{
			GXCompilationResults obj = new GXCompilationResults();
			obj.LoadFrom(kbPath);
			return obj;
		}

		internal void Add(GXCompilationResult res)
		{
			m_List.Add(res);
		}

		public int Count
		{
			get{return m_List.Count;}
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	public class GXCompilationResult
	{
		string m_TaskName;
		bool m_Success;
		string m_Details;

		/// <summary>
		/// Status must read exactly 'Success'. A missing name attribute, Status node or Output node
		/// throws NullReferenceException.
		/// </summary>
		internal GXCompilationResult(XmlNode taskNode)
		{
			m_TaskName = taskNode.Attributes["name"].Value;
			m_Success = taskNode.SelectSingleNode("Status").InnerText == "Success";
			m_Details= taskNode.SelectSingleNode("Output").FirstChild.InnerText;
		}

		public string TaskName
		{
			get{return m_TaskName;}
		}
		public bool Success
		{
			get{return m_Success;}
		}
		public string Details
		{
			get{return m_Details;}
		}
	}
}
