// Stand-in for the knowledge-base program's interop assembly (Interop.Vallevan): the program's
// project in Visual Studio's solution (a hierarchy that is the knowledge base accessor), the
// hierarchy of one business component that the layout editor opens, and the knowledge base objects
// that carry add-in metadata. Only the members this project calls do work, the others throw.
using System;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Interop.Vallevan
{
	/// <summary>
	/// An object of the knowledge base with its add-in metadata; the owner is the object it lies
	/// in (a component for its attributes).
	/// </summary>
	public class KnowledgeBaseObject : ISupportMetadata
	{
		private string name;
		private string type;
		private ISupportMetadata owner;

		public KnowledgeBaseObject(string name, string type, ISupportMetadata owner)
		{
			this.name = name;
			this.type = type;
			this.owner = owner;
			Metadata = "";
		}

		public string Metadata { get; set; }

		public object GetBuiltInProperties() { return null; }
		public object GetCustomProperties() { return null; }
		public string GetMetadata() { return Metadata; }
		public void GetMetadataName(ref string NewName) { NewName = name; }
		public void GetMetadataOwner(ref ISupportMetadata ppParent) { ppParent = owner; }
		public void GetMetadataType(ref string pVal) { pVal = type; }
		public void SetMetadata(string metadata, int globalInfo, int converting) { Metadata = metadata; }
	}

	public class KnowledgeBaseProject : KnowledgeBase, IVsHierarchy
	{
		public KnowledgeBaseProject(string fullPath) : base(fullPath)
		{
		}

		/// <summary>
		/// Whatever the itemid, this stub gives only the name property (the file name of FullPath)
		/// and fails for every other property. A Visual Studio hierarchy answers each item by its
		/// own itemid and answers many more properties.
		/// </summary>
		int IVsHierarchy.GetProperty(uint itemid, int propid, out object pvar)
		{
			pvar = propid == (int)__VSHPROPID.VSHPROPID_Name ? System.IO.Path.GetFileName(FullPath) : null;
			return pvar == null ? unchecked((int)0x80004001) : 0;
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
		int IVsHierarchy.AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.Unused1() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused2() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused3() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused4() { throw new NotImplementedException(); }
	}

	/// <summary>
	/// A business component of a knowledge base: its structure (a Level with its Attributes and
	/// Levels) and its saved layouts.
	/// </summary>
	public class KnowledgeBaseComponent : IXmlBCAccessor, IVsHierarchy
	{
		private string name;
		private string structure;
		private IGxKnowledgeBaseAccesor knowledgeBase;

		public KnowledgeBaseComponent(string name, string structure, IGxKnowledgeBaseAccesor knowledgeBase)
		{
			this.name = name;
			this.structure = structure;
			this.knowledgeBase = knowledgeBase;
			Layouts = "";
		}

		public string Layouts { get; set; }

		public string Name { get { return name; } }
		public string GetStructure() { return structure; }
		public string GetLayouts() { return Layouts; }
		public IGxKnowledgeBaseAccesor KnowledgeBase { get { return knowledgeBase; } }

		int IVsHierarchy.GetProperty(uint itemid, int propid, out object pvar)
		{
			pvar = propid == (int)__VSHPROPID.VSHPROPID_Name ? name : null;
			return pvar == null ? unchecked((int)0x80004001) : 0;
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
		int IVsHierarchy.AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.Unused1() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused2() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused3() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused4() { throw new NotImplementedException(); }
	}
}
