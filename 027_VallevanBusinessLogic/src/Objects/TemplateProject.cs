/*
 * Describes the template project file for the chosen output language and resolves its paths. The
 * abstract base builds each template path from a fixed base name plus the language's project
 * extension, under the templates folder. The C# and VB subclasses supply the source file
 * extension, the project extension and the compiler path. Platform must be set before Extension,
 * FullPath or ReorganizationPath is read, since SQLServerCE switches to the device project
 * extensions.
 */
using System;
using System.Text;
using System.IO;
using Vallevan.Utils;

namespace Vallevan.BusinessLogic.Objects
{
	public abstract class TemplateProject
	{
		private const string NameComplement = "BusinessFramework";
		private const string ProjectName = "Vallevan";
		private const string ReorganizationName = "Reorganization";
		/// <summary>
		/// Until Platform is set this is 0, which matches no DBMSType member, so Extension gives
		/// the ordinary project extension.
		/// </summary>
		private DBMSType m_Type;
		public DBMSType Platform
		{
			set{ m_Type = value;}
			get{ return m_Type;}
		}
		public abstract ProjectOutputType Type
		{
			get;
		}
		/// <summary>
		/// FullPath and ReorganizationPath differ only in base name; both follow Extension and so
		/// change with Platform.
		/// </summary>
		public virtual string FullPath
		{
			get{return GetFilePath(ProjectName);}
		}
		public virtual string ReorganizationPath
		{
			get{return GetFilePath(ReorganizationName);}
		}

		public abstract string FilesExtension
		{
			get;
		}
		public abstract string Extension
		{
			get;
		}
		public abstract string CompilerPath
		{
			get;
		}
		/// <summary>
		/// E.g. name "Vallevan" with Extension "csproj" gives "&lt;templates&gt;\Vallevan.csproj".
		/// </summary>
		private string GetFilePath(string name)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}.{1}", name, Extension);
			return System.IO.Path.Combine(PathResolver.TemplatesOutputProjectPath, sb.ToString());
		}
	}
	public class CSharpTemplateProject : TemplateProject
	{
		public override ProjectOutputType Type
		{			
			get { return ProjectOutputType.CSharp; }
		}
		public override string FilesExtension
		{			
			get { return "cs"; }
		}
		public override string Extension
		{
			get
			{
				// E.g. Platform SQLServerCE gives csdproj, and any other value gives csproj.
				if(this.Platform == DBMSType.SQLServerCE)
				{
					return "csdproj";
				}
				return "csproj";
			}
		}
		public override string CompilerPath
		{
			get { return PathResolver.CSharpCompilerPath; }
		}
	}
	public class VBTemplateProject : TemplateProject
	{
		public override ProjectOutputType Type
		{			
			get { return ProjectOutputType.VB; }
		}
		public override string FilesExtension
		{			
			get { return "vb"; }
		}
		public override string Extension
		{
			get 
			{
				// E.g. Platform SQLServerCE gives vbdproj, and any other value gives vbproj.
				if(this.Platform == DBMSType.SQLServerCE)
				{
					return "vbdproj";
				}
				return "vbproj"; 
			}
		}
		public override string CompilerPath
		{
			get { return PathResolver.VBCompilerPath; }
		}
	}
}
