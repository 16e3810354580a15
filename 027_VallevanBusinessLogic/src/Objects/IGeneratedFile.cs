/*
 * COM-visible view of one generated file: its name, kind and extension, plus the build action and
 * parent file passed on to the project file; RelPath is read-only.
 */
using System;
using Jalnora.KnowledgeBase.Objects;
using System.Runtime.InteropServices;

namespace Vallevan.BusinessLogic.Objects
{
	[ComVisible(true)]
	public interface IGeneratedFile
	{
		string RelPath
		{
			get;
		}
		string Name
		{
			get;
			set;
		}
		GeneratedFileType Type
		{
			get;
			set;
		}
		string Extension
		{
			get;
			set;
		}
		string BuildAction
		{
			get;
			set;
		}
		string DependentUpon
		{
			get;
			set;
		}
		string SubType
		{
			get;
			set;
		}		
	}
}
