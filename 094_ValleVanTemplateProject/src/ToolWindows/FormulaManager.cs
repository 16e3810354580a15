/*
 * Supplies the formula-specific rules for the editor's command filter. It resolves the type of the
 * name being completed, gives the text added after a name, and builds the completion list. A name
 * is first looked up as an attribute in the knowledge base held in KB, and then matched without
 * regard to case against the five built-in formula names. Attribute data types map onto the
 * DklDataTypes classes, and formula names resolve to the Formulas type.
 */
using System;
using System.Reflection;
using System.Collections;
using ExtMetadata = Vallevan.Metadata;
using Interop;
using Interop.Vallevan;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TxtBuf = Microsoft.VisualStudio.TextManager.Interop;
using TxtMan = Microsoft.VisualStudio.TextManager.Interop;




namespace ValleVan.TemplateProject.ToolWindows
{  
	public class FormulaManager:BaseManager
	{
		/// <summary>
		/// IsFormula matches these names without regard to case, and ResolveType upper-cases a
		/// match, so "sum" becomes "SUM".
		/// </summary>
		static public string[] formulas = new string[5]{"SUM","COUNT","MAX","MIN","FIND"};
		private IGxKnowledgeBaseAccesor m_KB;


		public FormulaManager(IVsTextView view, IVsTextLines lines):base (view,lines)
		{
		}

	    public override BindingFlags GetMethodsFlags()
		{
			return BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance;
		}

		public IGxKnowledgeBaseAccesor KB
		{
			get{return m_KB;}
			set{m_KB=value;}
		}

		public override string GetPostFixFor(string name)
		{
			if(this.IsFormula(name))
				return "WHERE Condition";
			else
				return "";
		}
		
		private bool IsFormula(string name)
		{
			for(int i=0; i<formulas.Length; i++)
			{
				if(string.Compare(name, formulas[i], true)==0)
				{
					return true;
				}
			}
			return false;
		}

		public override bool ResolveType(ArrayList tokens, out Type typ)
		{
			typ = null;
			// Only the last token names the object. The list must not be empty and KB must be set,
			// and an attribute with the same name as a formula is found first and wins.
			string objectName = (string)tokens[tokens.Count -1];

			IGxComAttribute iAtt = m_KB.GetAttributeByName(objectName);

			if(iAtt!=null)
			{
				typ = this.GetTypeFromAttribute(iAtt);

				return (typ!=null);
			}
			else if(this.IsFormula(objectName))
			{
				// A formula name collapses the token list to exactly two entries, so ["x", "max"]
				// becomes ["MAX", "Formula"].
				tokens.Clear();

				tokens.Add(objectName.ToUpper());
				tokens.Add("Formula");
				typ = typeof(DklDataTypes.Formulas);

				return true;
			}

			return false;
		}

		public override IVsCompletionSet UpdateCompletionSet(ArrayList tokens)
		{		
			// The same first token goes to both calls, and formula entries are added before
			// attribute entries.
			ValleVan.TemplateProject.Editors.FormulaCompletionSet completionSet = new ValleVan.TemplateProject.Editors.FormulaCompletionSet(this.View, m_KB, this);

			completionSet.AddFormulas((string)tokens[0]);

			completionSet.AddAttributes((string)tokens[0]);
			
			return completionSet;
		}

		private Type GetTypeFromAttribute(IGxComAttribute att)
		{
			switch(att.Type)
			{
				case GxType.gxtNumber:
					return typeof(DklDataTypes.NumericType);
				case GxType.gxtText:
				case GxType.gxtXml:
				case GxType.gxtRallyTask:
					return typeof(DklDataTypes.StringType);
				case GxType.gxtDate:
				case GxType.gxtDateTime:
					return typeof(DklDataTypes.DateTimeType);
				// Every other attribute type falls back to BaseType, so this never returns null
				// and any attribute that is found resolves successfully.
				default:
					return typeof(DklDataTypes.BaseType);
			}
		}
	}
}
