// Stand-in for Visual Studio (devenv.exe): the hierarchy of a C# or VB project of the solution
// (IVsHierarchy, IVsProject3) over its automation project; items added or removed are saved into
// the project file at once. Only the members this project calls do work, the others throw.
using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VisualStudio.StandIn
{
	public class ProjectHierarchy : IVsHierarchy, IVsProject3
	{
		private const uint VSITEMID_ROOT = 0xFFFFFFFE;
		private Project project;
		private Dictionary<uint, ProjectItem> items = new Dictionary<uint, ProjectItem>();
		private Dictionary<uint, IVsHierarchyEvents> sinks = new Dictionary<uint, IVsHierarchyEvents>();
		private uint lastId;

		public ProjectHierarchy(Project project)
		{
			this.project = project;
		}

		/// <summary>
		/// Ids are handed out lazily, counting up from 1, the first time IsDocumentInProject or
		/// AddItem meets an item; Visual Studio numbers every item of the hierarchy when the
		/// project loads.
		/// </summary>
		private uint IdOf(ProjectItem item)
		{
			foreach (KeyValuePair<uint, ProjectItem> entry in items)
			{
				if (entry.Value == item)
					return entry.Key;
			}
			items[++lastId] = item;
			return lastId;
		}

		private IEnumerable<ProjectItem> AllItems(ProjectItems list)
		{
			foreach (ProjectItem item in list)
			{
				yield return item;
				foreach (ProjectItem child in AllItems(item.ProjectItems))
					yield return child;
			}
		}

		private string FileOf(uint itemid)
		{
			return itemid == VSITEMID_ROOT ? project.FullName : items[itemid].get_FileNames(1);
		}

		int IVsHierarchy.AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
		{
			pdwCookie = (uint)sinks.Count + 1;
			sinks[pdwCookie] = pEventSink;
			return 0;
		}

		int IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie)
		{
			sinks.Remove(dwCookie);
			return 0;
		}

		/// <summary>
		/// Only the automation object and the name are answered; any other property gives
		/// E_NOTIMPL, and an item id not yet handed out throws KeyNotFoundException instead of
		/// returning an error code as Visual Studio does.
		/// </summary>
		int IVsHierarchy.GetProperty(uint itemid, int propid, out object pvar)
		{
			pvar = null;
			switch ((__VSHPROPID)propid)
			{
				case __VSHPROPID.VSHPROPID_ExtObject:
					pvar = itemid == VSITEMID_ROOT ? (object)project : items[itemid];
					return 0;
				case __VSHPROPID.VSHPROPID_ProjectName:
					pvar = itemid == VSITEMID_ROOT ? project.Name : items[itemid].Name;
					return 0;
			}
			return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
		}

		int IVsProject3.IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid)
		{
			pfFound = 0;
			pitemid = 0;
			foreach (ProjectItem item in AllItems(project.ProjectItems))
			{
				if (string.Compare(Path.GetFullPath(item.get_FileNames(1)), Path.GetFullPath(pszMkDocument), true) == 0)
				{
					pfFound = 1;
					pitemid = IdOf(item);
					if (pdwPriority != null && pdwPriority.Length > 0)
						pdwPriority[0] = VSDOCUMENTPRIORITY.DP_Standard;
					break;
				}
			}
			return 0;
		}

		int IVsProject3.GetMkDocument(uint itemid, out string pbstrMkDocument)
		{
			pbstrMkDocument = FileOf(itemid);
			return 0;
		}

		/// <summary>
		/// Adds the files as items of the project (those outside its folder are copied in), tells
		/// the listeners of each new item, and saves the project.
		/// </summary>
		int IVsProject3.AddItem(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult)
		{
			// The add operation, suggested name and dialog owner are ignored, and every file lands
			// at the project's top level whatever folder itemidLoc names; Visual Studio honours
			// the operation, such as cloning a template under pszItemName, and adds into the
			// target folder.
			string folder = Path.GetDirectoryName(project.FullName);
			for (int i = 0; i < cFilesToOpen; i++)
			{
				string file = rgpszFilesToOpen[i];
				ProjectItem item = string.Compare(Path.GetFullPath(Path.GetDirectoryName(file)), Path.GetFullPath(folder), true) == 0
					? project.ProjectItems.AddFromFile(file) : project.ProjectItems.AddFromFileCopy(file);
				uint id = IdOf(item);
				foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(sinks.Values))
					sink.OnItemAdded(itemidLoc, 0, id);
			}
			project.Save(project.FullName);
			if (pResult != null && pResult.Length > 0)
				pResult[0] = VSADDRESULT.ADDRESULT_Success;
			return 0;
		}

		int IVsProject3.RemoveItem(uint dwReserved, uint itemid, out int pfResult)
		{
			ProjectItem item = items[itemid];
			item.Remove();
			items.Remove(itemid);
			foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(sinks.Values))
				sink.OnItemDeleted(itemid);
			project.Save(project.FullName);
			pfResult = 1;
			return 0;
		}
		int IVsHierarchy.SetSite(global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { throw new NotImplementedException(); }
		int IVsHierarchy.GetSite(out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
		int IVsHierarchy.QueryClose(out int pfCanClose) { throw new NotImplementedException(); }
		int IVsHierarchy.Close() { throw new NotImplementedException(); }
		int IVsHierarchy.GetGuidProperty(uint itemid, int propid, out Guid pguid) { throw new NotImplementedException(); }
		int IVsHierarchy.SetGuidProperty(uint itemid, int propid, ref Guid rguid) { throw new NotImplementedException(); }
		int IVsHierarchy.SetProperty(uint itemid, int propid, object var) { throw new NotImplementedException(); }
		int IVsHierarchy.GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) { throw new NotImplementedException(); }
		int IVsHierarchy.GetCanonicalName(uint itemid, out string pbstrName) { throw new NotImplementedException(); }
		int IVsHierarchy.ParseCanonicalName(string pszName, out uint pitemid) { throw new NotImplementedException(); }
		int IVsHierarchy.Unused0() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused1() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused2() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused3() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused4() { throw new NotImplementedException(); }
		int IVsProject3.OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject3.GetItemContext(uint itemid, out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
		int IVsProject3.GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName) { throw new NotImplementedException(); }
		int IVsProject3.ReopenItem(uint itemid, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject3.AddItemWithSpecific(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, VSADDRESULT[] pResult) { throw new NotImplementedException(); }
		int IVsProject3.OpenItemWithSpecific(uint itemid, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject3.TransferItem(string pszMkDocumentOld, string pszMkDocumentNew, IVsWindowFrame punkWindowFrame) { throw new NotImplementedException(); }
		/// <summary>
		/// The IVsProject2 and IVsProject members throw even where their IVsProject3 counterparts
		/// work, so a caller that holds the hierarchy through an older interface fails; Visual
		/// Studio's project answers the same through all three.
		/// </summary>
		int IVsProject2.IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid) { throw new NotImplementedException(); }
		int IVsProject2.GetMkDocument(uint itemid, out string pbstrMkDocument) { throw new NotImplementedException(); }
		int IVsProject2.OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject2.GetItemContext(uint itemid, out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
		int IVsProject2.GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName) { throw new NotImplementedException(); }
		int IVsProject2.AddItem(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult) { throw new NotImplementedException(); }
		int IVsProject2.RemoveItem(uint dwReserved, uint itemid, out int pfResult) { throw new NotImplementedException(); }
		int IVsProject2.ReopenItem(uint itemid, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject.IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid) { throw new NotImplementedException(); }
		int IVsProject.GetMkDocument(uint itemid, out string pbstrMkDocument) { throw new NotImplementedException(); }
		int IVsProject.OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsProject.GetItemContext(uint itemid, out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
		int IVsProject.GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName) { throw new NotImplementedException(); }
		int IVsProject.AddItem(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult) { throw new NotImplementedException(); }
	}
}
