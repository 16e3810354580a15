using System;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Jalnora.VisualStudio.Framework
{
	/// <summary>
	/// Moves between the automation model (EnvDTE) and the shell's hierarchy model.
	/// </summary>
	public class VsHelper
	{
		/// <summary>
		/// The hierarchy the solution holds for the project, found by its unique name; null when
		/// the shell has none.
		/// </summary>
		public static IVsHierarchy ToHierarchy(Project project)
		{
			IOleServiceProvider serviceProvider = project.DTE as IOleServiceProvider;
			if (serviceProvider == null)
				return null;
			Guid service = typeof(SVsSolution).GUID;
			Guid iid = typeof(IVsSolution).GUID;
			IntPtr pointer;
			if (serviceProvider.QueryService(ref service, ref iid, out pointer) != 0 || pointer == IntPtr.Zero)
				return null;
			IVsSolution solution;
			try
			{
				solution = (IVsSolution)Marshal.GetObjectForIUnknown(pointer);
			}
			finally
			{
				Marshal.Release(pointer);
			}
			IVsHierarchy hierarchy;
			if (solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy) != 0)
				return null;
			return hierarchy;
		}

		/// <summary>
		/// The automation object of a hierarchy item, or null when it is not a project item.
		/// </summary>
		public static ProjectItem ToDteProjectItem(IVsHierarchy hierarchy, uint itemId)
		{
			object item;
			if (hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_ExtObject, out item) != 0)
				return null;
			return item as ProjectItem;
		}
	}
}
