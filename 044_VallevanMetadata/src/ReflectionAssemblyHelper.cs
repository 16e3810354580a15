using System;
using System.IO;
using System.Reflection;
using System.Security.Permissions;

namespace Vallevan.Metadata
{
	public class ReflectionAssemblyHelper
	{
		#region "DekSP: More Info"

		/// <summary>      
		/// Creates an in-memory assembly from the specified 
		/// local path that contains a dll, not from the  assembly cache. 
		/// </summary>      
		public static Assembly LoadLocalAssembly(string assemblyName, string localFolder)
		{
			//find the assembly file directory       
			string assemblyPath = Path.Combine(localFolder, assemblyName);
			// Normalises '/' to the platform separator so mixed-separator folder names still
			// resolve.
			assemblyPath = assemblyPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

			//since we're performing a file operation, we need permissions to do this       
			FileIOPermission filePermission = new System.Security.Permissions.FileIOPermission(FileIOPermissionAccess.Read, localFolder);
			// Throws SecurityException when the caller lacks read access to the folder.
			filePermission.Demand();            

			//read the file into a byte array       
			//this allows your application to also delete the file before it unloads the assembly       
  
			byte[] rawAssembly = null; 
			// The ".dll" extension is always appended, so assemblyName must be passed without it.
			using(FileStream fstream = new FileStream(assemblyPath + ".dll",FileMode.Open,FileAccess.Read, FileShare.Read)) 
			{
				// The array is sized before the length check, so a file over int.MaxValue bytes
				// fails here rather than at the check below.
				rawAssembly = new byte[fstream.Length];
				if (fstream.Length > int.MaxValue) 
				{
					throw new TypeLoadException("Assembly too big. Operation not supported.");	
				}
				// Reading into memory leaves the file unlocked once the stream closes, so it can
				// be replaced or deleted while the assembly stays loaded.
				fstream.Read(rawAssembly, 0, (int)fstream.Length); 
			}
	
			if (rawAssembly == null) 
  			{
  				throw new TypeLoadException(string.Format("File {0}.dll, couldn't be read.", assemblyPath)); 
  			} 
      
			//load assembly into CLR
			try 
			{ 
				// An assembly loaded from bytes has no load context or location, so its
				// dependencies are not resolved from this folder.
				return Assembly.Load(rawAssembly); 
			} 
			catch (Exception exAssemb) 
			{ 
				// Any load failure is rethrown as TypeLoadException with the original error kept
				// as the inner exception.
				throw new TypeLoadException(string.Format("Assembly '{0}' couldn't be loaded from location '{1}.dll'.", assemblyName, assemblyPath), exAssemb); 
			} 
		}
		#endregion
	}
}
