/*
 * Maps an object class code to an IResolverFactory and keeps one factory per code. GetResolver
 * checks a static cache and otherwise calls GetInstance, which first picks an assembly name.
 * Listed model codes use the code plus "Definition", and the HTML control codes all share
 * "ControlDefinition". Any other code is accepted only when a matching "<code>Definition.dll" sits
 * beside the executing assembly. The type
 * "Jalnora.Common.Properties.<code>PropertyResolverFactory" is then loaded from that assembly
 * through TypeLoader and instantiated.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace Jalnora.Common.Properties
{
	//Propierties resolver factory for predefined types
	internal class PropObjResolverFactory
	{
        /// <summary>
        /// Cache keyed by class code, shared by every caller for the life of the process.
        /// </summary>
        private static Dictionary<string, IResolverFactory> m_resolvers = new Dictionary<string, IResolverFactory>();

		public static IResolverFactory GetResolver(string objectClass)
		{
			if (!m_resolvers.ContainsKey(objectClass))
			{
				IResolverFactory resolver = GetInstance(objectClass);
                // A null result from GetInstance is cached too, so a later call for the same code
                // returns null without scanning the disk again.
                m_resolvers.Add(objectClass, resolver);
                return resolver;
			}

			return m_resolvers[objectClass];
		}

		private static IResolverFactory GetInstance(string objDef)
		{
			string objDefName;
			switch (objDef)
			{
				case ("MODEL"):
				case ("ATT"):
				case ("RPT"):
				case ("PRC"):
				case ("SDT"):
				case ("WKP"):
				case ("WBP"):
                case ("TRN"):
                    objDefName = objDef + "Definition";
					break;
				case ("HTMLATT"):
				case ("HTMLBODY"):
				case ("HTMLBTN"):
				case ("HTMLCONTHOLDER"):
				case ("HTMLDATAREA"):
				case ("HTMLELEM"):
				case ("HTMLEMBPAGE"):
				case ("HTMLERRVW"):
				case ("HTMLIMG"):
				case ("HTMLLINK"):
				case ("HTMLOBJ"):
				case ("HTMLSFL"):
				case ("HTMLSFLATT"):
				case ("HTMLSFLCOL"):
				case ("HTMLSFLFS"):
				case ("HTMLSPAN"):
				case ("HTMLTBL"):
				case ("HTMLTBLCELL"):
				case ("HTMLTBLCOL"):
				case ("HTMLTBLROW"):
				case ("HTMLTREE"):
				case ("HTMLWEBCOMP"):
				case ("HTML_PROP_EXT_USRMODE"):
					objDefName = "ControlDefinition";
					break;
				default:
					// Unlisted codes fall back to a file check; an empty name means no definition
					// assembly exists, and the method returns null instead of a factory.
					objDefName = ScanDefinition(objDef);
					if (objDefName.Length == 0)
						return null;
					break;
			}

            // Example: "ATT" resolves "Jalnora.Common.Properties.ATTPropertyResolverFactory". If
            // the type is not found, TypeLoader returns null and CreateInstance throws.
            string className = "Jalnora.Common.Properties." + objDef + "PropertyResolverFactory";
			object obj = Activator.CreateInstance(TypeLoader.GetType(className, objDefName));
            return (IResolverFactory)obj;
		}

		private static string ScanDefinition(string objDef)
		{
			// Looks in the folder of the assembly running this code. For example, "XYZ" is
			// accepted only if "XYZDefinition.dll" exists there.
			string dllDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string dllFilename = objDef + "Definition.dll";
			string dllPath = System.IO.Path.Combine(dllDir, dllFilename);
			if (System.IO.File.Exists(dllPath))
			{
				return objDef + "Definition";
			}
			return "";
		}
	}
}
