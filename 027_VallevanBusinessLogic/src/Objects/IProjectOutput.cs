/*
 * COM-visible settings for one output project: template, folder, name, extensions and content
 * kind. Files are added with an integer type, and references are loaded from a model path.
 */
using Jalnora.KnowledgeBase.Objects;
using System.Runtime.InteropServices;

namespace Vallevan.BusinessLogic.Objects
{
	[ComVisible(true)]
	public interface IProjectOutput
	{
		string TemplatePath
		{
			get;
			set;
		}
		string Path
		{
			get;
			set;
		}
		string Name
		{
			get;
			set;
		}
		string Extension
		{
			get;
			set;
		}		
		string DefaultFilesExtension
		{
			get;
			set;
		}
		ContentType ContentType
		{
			get;
			set;
		}
		void AddGeneratedFile(string name, string folder, int type, string extension);
		void AddReferences(string modelPath);
	}
}
