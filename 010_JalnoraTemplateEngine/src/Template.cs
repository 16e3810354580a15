using System;
using System.IO;
using System.Reflection;
using Jalnora.Helper;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Members every generated template class implements.
	/// </summary>
	public interface ITemplateInterface
	{
		void RenderCode(TextWriter writer);
		void CreateEmptyPropertiesTable();
		void DisposeDomain();
	}

	/// <summary>
	/// The template's directives and its property table.
	/// </summary>
	public interface ITemplateInfoInterface
	{
		string DirectoryName { get; set; }
		string LanguageString { get; set; }
		string Description { get; set; }
		string TargetLanguage { get; set; }
		PropertyTable PropertiesObject { get; set; }
	}

	/// <summary>
	/// Marks the class of the template that was compiled, as opposed to its sub-templates.
	/// </summary>
	public interface IMainTemplateInterface
	{
		bool IsMainTemplate { get; }
	}

	/// <summary>
	/// Base class of the generated template classes. An instance lives in the domain that loaded
	/// its assembly and is used from other domains by reference; the property table is copied
	/// across, so a caller reads it, changes it and assigns it back.
	/// </summary>
	public abstract class Template : MarshalByRefObject
	{
		/// <summary>
		/// The writer of the current Render call, which sub-templates write to.
		/// </summary>
		protected TextWriter Response;

		/// <summary>
		/// True when the last text written ended a line, so the next text starts with the indent.
		/// Passed by reference to sub-templates so they continue the same line state.
		/// </summary>
		protected bool m_NewLinePending = true;

		private int m_IndentLevel = 0;
		private int m_IndentSize = 4;

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Number of spaces put before each output line.
		/// </summary>
		public int IndentLevel
		{
			get { return m_IndentLevel; }
			set { m_IndentLevel = value; }
		}

		/// <summary>
		/// Spaces added to IndentLevel for a sub-template called with Indent="true".
		/// </summary>
		public int IndentSize
		{
			get { return m_IndentSize; }
			set { m_IndentSize = value; }
		}

		public ITemplateInfoInterface GetTemplateInfo()
		{
			return (ITemplateInfoInterface)this;
		}

		public void CreateEmptyPropertiesTableInTemplate()
		{
			((ITemplateInterface)this).CreateEmptyPropertiesTable();
		}

		/// <summary>
		/// Sets a public property of the template, such as a declared template property or
		/// IndentLevel; any other name is stored in the property table.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (property != null && property.CanWrite)
			{
				property.SetValue(this, value, null);
			}
			else
			{
				GetTemplateInfo().PropertiesObject[name] = value;
			}
		}

		public void Render(TextWriter writer)
		{
			bool newLinePending = true;
			Render(writer, ref newLinePending);
		}

		public void Render(TextWriter writer, ref bool newLinePending)
		{
			Response = writer;
			m_NewLinePending = newLinePending;
			((ITemplateInterface)this).RenderCode(writer);
			newLinePending = m_NewLinePending;
			writer.Flush();
		}

		/// <summary>
		/// Writes the value's text, putting IndentLevel spaces before each line it starts.
		/// </summary>
		public void Write(TextWriter writer, object value)
		{
			if (value == null)
				return;
			string text = value.ToString();
			string indent = new string(' ', m_IndentLevel);
			int start = 0;
			while (start < text.Length)
			{
				if (m_NewLinePending && m_IndentLevel > 0)
				{
					writer.Write(indent);
				}
				int newLine = text.IndexOf('\n', start);
				if (newLine == -1)
				{
					writer.Write(text.Substring(start));
					m_NewLinePending = false;
					break;
				}
				writer.Write(text.Substring(start, newLine + 1 - start));
				m_NewLinePending = true;
				start = newLine + 1;
			}
		}
	}
}
