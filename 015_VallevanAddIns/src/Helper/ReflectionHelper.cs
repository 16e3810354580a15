/*
 * Reflection utilities that check whether a method's parameters are serializable or
 * default-constructible, and two ways to load an assembly: by code base, or from the raw bytes of
 * a DLL read from a given folder.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Security.Permissions;

namespace Vallevan.AddIns.Helper
{
	public class ReflectionHelper
	{
		/// <summary>
		/// Indicates if methodInfo.Parameters are Serializable
		/// </summary>
		public static bool HasSerializableParameters(MethodInfo methodInfo)
		{
			ParameterInfo[] parameters = methodInfo.GetParameters();
			foreach (ParameterInfo paramInfo in parameters)
			{
				if (!paramInfo.ParameterType.IsSerializable)
				{
					//see if the base type is serializable, in the case of DataSet, DataTable, or DataRow
					if (paramInfo.ParameterType.BaseType == null || !paramInfo.ParameterType.BaseType.IsSerializable)
						return false;
				}
			}
			// A method with no parameters also yields true.
			return true;
		}

		/// <summary>
		/// Indicates if a type has a public default constructor
		/// </summary>
		public static bool HasPublicDefaultConstructor(Type typeInfo)
		{
			// Get any information for each constructor.
			ConstructorInfo[] constructorList = typeInfo.GetConstructors(); 
			foreach (ConstructorInfo conInfo in constructorList)  
			{
				// GetConstructors returns only public instance constructors, so in practice this
				// looks for one that takes no arguments.
				if(conInfo.IsPublic && conInfo.GetParameters().Length == 0)
					return true;
			}
			return false;
		}

		public static bool HasParametersWithPublicDefaultConstructors(MethodInfo methodInfo)
		{
			ParameterInfo[] parameters = methodInfo.GetParameters();
			foreach (ParameterInfo paramInfo in parameters)
			{
				// Value types are exempt because GetConstructors does not list a struct's implicit
				// parameterless constructor.
				if (!HasPublicDefaultConstructor(paramInfo.ParameterType) && !paramInfo.ParameterType.IsValueType)
				{
					return false;
				}
			}
			return true;
		}


		public static object GetInstance(string assPath, string className)
		{
			AssemblyName assName = new AssemblyName();
			// The assembly is located by path through CodeBase rather than by display name.
			assName.CodeBase = assPath;
			Assembly ass = Assembly.Load(assName);
			return ass.CreateInstance(className);
		}

		public static Assembly LoadLocalAssembly(string assemblyName, string localFolder)
		{
			string path = Path.Combine(localFolder, assemblyName);
			// For example, folder "C:/x" with name "Foo" combines to "C:/x\Foo" and becomes
			// "C:\x\Foo".
			path = path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

			//explicitly ask for permission to read folder
			FileIOPermission perm = new FileIOPermission(FileIOPermissionAccess.Read, localFolder);
			// Throws SecurityException if callers lack read permission on the folder.
			perm.Demand();

			//read file contents
			byte[] fileBits = null;
			// ".dll" is appended here, so assemblyName is given without an extension.
			using (FileStream file = new FileStream(path + ".dll", FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				fileBits = new byte[file.Length];
				if (file.Length > System.Int32.MaxValue)
				{
					throw new System.TypeLoadException("Assembly too big. Operation not supported.");
				}
				file.Read(fileBits, 0, (int) file.Length);
			}
			if (fileBits == null)
			{
				throw new TypeLoadException(String.Format("File {0}.dll, couldn't be read.", path));
			}
			//perform load
			try
			{
				// Loading from a byte array leaves the file itself unlocked once it has been read.
				return Assembly.Load(fileBits);
			}
			catch (Exception x)
			{
				// Any load failure is rethrown as a TypeLoadException that carries the path, with
				// the original exception as the inner exception.
				throw new TypeLoadException(String.Format("Assembly '{0}' couldn't be loaded from location '{1}.dll'. ", assemblyName, path) + x.Message, x);
			}
		}
	}
}
