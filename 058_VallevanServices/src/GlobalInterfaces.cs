/*
 * Declares six COM-visible interfaces, each pinned to a fixed GUID so COM clients can bind to it
 * by identity. They cover a command runner, action editing, file reading, image selection, project
 * hierarchy updates and namespace viewing. Only contracts are declared here.
 */
using System;
using System.Runtime.InteropServices;

namespace Vallevan.Services
{
	[ComVisible(true), Guid("12E15951-DDFD-4f3e-AE8B-E8C6E5FFAA63")]
	public interface IKbCommander
	{
		/// <summary>
		/// The object-typed parameter accepts any COM object without a compile-time type.
		/// </summary>
		void Initialize(string path, object dte);
		/// <summary>
		/// Results come back through the errors and total out parameters as well as the boolean
		/// return.
		/// </summary>
		bool Specify(string command, bool generate, bool rebuild, bool editedOnly, out int errors, out int total);
	}

	[ComVisible(true), Guid("91E15950-DDFD-4f3e-AE8B-E8C6E5FFAA63")]
	public interface IActionsService
	{
		void EditActions(object kbAccessor, int objClass, string objName, string actions);
	}

	[ComVisible(true), Guid("28B9B025-8E44-4427-BA2F-425D1276F429")]
	public interface IFileReader
	{
		bool ReadFile(string fileName, out string data);
	}

	[ComVisible(true), Guid("18B9B023-8E44-4427-BA2F-425D1276F429")]
	public interface IImageSelector
	{
		/// <summary>
		/// With ref parameters, the implementation can replace all three image strings the caller
		/// passes in.
		/// </summary>
		bool SelectImages(string basePath, ref string image, ref string smallImage, ref string bigImage);
		/// <summary>
		/// The caller receives a raw native handle as an IntPtr.
		/// </summary>
		IntPtr LoadIconFromFile(string path, int size);
	}

	[ComVisible(true), Guid("11E15951-DDFD-4f3e-AE8B-E8C6E5FFAA63")]
	public interface IVallevanHierarchyManager
	{
		void Initialize(object hierarchy);
		void AddComponents(string components, string extension);
		void AddFiles(string files);
		string AddFilesAndGetNewFiles(string files);
		void DeleteFiles(string components);
		void UpdateDataSetNamespace(string files, string datasetProjNamespace);
	}

	[ComVisible(true), Guid("AFBE6C1C-24B5-4a40-8D64-9E57D0F937AE")]
	public interface INamespaceViewer
	{
		bool SelectNamespace(object kbAccessor, out string selectedNamespace);
		void ShowViewer(object kbAccessor);
		void RefreshNamespace(int id);
	}
}
