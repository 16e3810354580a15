/*
 * Carries a breakpoint's file name, column, line and condition text as a serializable value, with
 * plain get/set properties and no validation of its own.
 */
using System;

namespace Jalnora.TemplateEngine.Debugger
{
	/// <summary>
	/// Summary description for BreakPoint.
	/// </summary>
	[Serializable]
	public class BreakPoint
	{
		public BreakPoint()
		{
		}

		private string m_fileName;
		private int m_column;
		private int m_line;
		private string m_condition;

		public string FileName
		{
			get{return m_fileName;}
			set{m_fileName=value;}
		}

		public int Column
		{
			get{return m_column;}
			set{m_column=value;}
		}

		public int Line
		{
			get{return m_line;}
			set{m_line=value;}
		}

		public string Condition
		{
			get{return m_condition;}
			set{m_condition=value;}
		}
	}
}
