/*
 * Runs inside the child domain that AppDomainLoader creates and is reached from the parent through
 * a proxy, since it derives from MarshalByRefObject. It loads template assemblies by path and
 * creates Template objects from them, resolving their dependencies from the reference list it is
 * given.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Summary description for RemoteLoader.
	/// </summary>
	public class RemoteLoader : MarshalByRefObject
	{
		/// <summary>
		/// Static fields are kept per domain, so the setter below fills this copy inside the child
		/// domain.
		/// </summary>
		public static ArrayList m_ReferencedAssemblyList=new ArrayList();

		/// <summary>
		/// Hands the parent's list to both resolve handlers of the child domain.
		/// </summary>
		public ArrayList ReferencedAssemblyList
		{
			set
			{
				m_ReferencedAssemblyList=value;
				AppDomainLoader.ReferencedAssemblyList=value;
			}
		}

		/// <summary>
		/// A null lease means the proxy never expires, so the object lives until its domain is
		/// unloaded.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public RemoteLoader()
		{
			// Each construction adds another listener, sending Trace output in this domain to the
			// console.
			TextWriterTraceListener t=new TextWriterTraceListener(Console.Out);
			Trace.Listeners.Add(t);
		}

		public  Template CreateTemplateInstance(string frameworkAssemblyPath, string className)
		{
			AssemblyName assemblyName;
			assemblyName=new AssemblyName();
			assemblyName.CodeBase=frameworkAssemblyPath;

			// A handler is added on every call, so repeated calls register it again.
			ResolveEventHandler handler=new ResolveEventHandler(appDomain_AssemblyResolve);
			AppDomain.CurrentDomain.AssemblyResolve+=handler;

			Assembly assembly=Assembly.LoadFrom(frameworkAssemblyPath); 
			// Assembly.CreateInstance yields null when the class name is not found, so in that
			// case the result is null rather than an exception.
			Template remoteTemplate=(Template)assembly.CreateInstance(className);
			return remoteTemplate;
		}

		public Type LoadAssemblyType(string frameworkAssemblyPath)
		{
			AssemblyName assemblyName;
			assemblyName=new AssemblyName();
			assemblyName.CodeBase=frameworkAssemblyPath;
			Type result = Assembly.LoadFrom(frameworkAssemblyPath).GetType();
			return result;
		}

		public static Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string[] args1 = args.Name.Split(new char[]{','});
			string name=args1[0];
			// Uses the same simple-name, case-insensitive match as AppDomainLoader's handler, but
			// without the File.Exists test, so a listed file that is missing makes LoadFrom throw.
			foreach(object[] arg in m_ReferencedAssemblyList)
			{
				string fName=Path.GetFileNameWithoutExtension((string)arg[1]);
				if (name.ToUpper().Equals(fName.ToUpper()))
				{
					return Assembly.LoadFrom((string)arg[1]);
				}
			}
			return null;
		}
                            
	}
}
