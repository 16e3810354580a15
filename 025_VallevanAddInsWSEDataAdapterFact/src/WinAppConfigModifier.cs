/*
 * Rewrites a client project's app.config so that its permission, role and membership provider
 * entries point at remote WSE provider clients, and supplies typed read-only access to add-in
 * settings. Execute reads the property bag and finds the client project through the DTE. It loads
 * app.config from that project's folder into one XmlDocument, hands the document to the three
 * Update methods in turn, and saves it once at the end. TypedSettings wraps a PropertyTable and a
 * BusinessFramework, and Util turns an assembly path into a file name without its extension.
 */
using System;
using System.Collections.Generic;
using Vallevan.AddIns.AddInsInterface;
using Jalnora.Helper;
using EnvDTE;
using System.Xml;
using System.ServiceProcess;
using Jalnora.Template;
using System.IO;

namespace Vallevan.AddIns.WSEDataAdapterFactory.Designers
{
	#region Mimic pattern usage
	/// <summary>
	/// TypedSettings.Channel returns the member name in lower case, so Tcp gives "tcp" and Http
	/// gives "http".
	/// </summary>
	public enum Channel
	{
		Tcp,Http
	}

	/// <summary>
	/// TypedSettings.Formatter returns the member name in lower case, e.g. Soap gives "soap".
	/// </summary>
	public enum Formatter
	{
		Binary,Soap
	}

	public enum RemotingServerProject
	{
		None,ConsoleApplication,WindowsService,IISServer
	}

    /// <summary>
    /// Each Update method writes the member name, "Transport" or "WSE", into its provider entry as
    /// the WindowsAuthenticationMethod attribute.
    /// </summary>
    public enum WindowsAuthenticationMethod
    { 
        Transport,WSE
    }

	#endregion
	
	#region Pattern Settings

	/// <summary>
	/// Holds no state; the three Update methods share only the document that Execute passes them.
	/// </summary>
	public class WinAppConfigModifier : IAction
	{
		public void Execute(Helper.IProjectManager projectManager, Settings settings)
		{
			PropertyTable properties = settings.PropertyBag;

            // bool.Parse accepts "True" or "False" in any letter case and throws FormatException
            // otherwise; when the result is false, Execute returns before any file is touched.
            bool enableSecurity = bool.Parse(properties["VallevanEnablePermissionBasedAuthorization"].ToString());

            if (!enableSecurity)
                return;

            string appProject = properties["ApplicationClientProjectName"].ToString();

            // These casts unbox, so the bag must hold a boxed int and a boxed
            // WindowsAuthenticationMethod, or else they throw InvalidCastException.
            int authenticationProvider = (int)properties["VallevanEnterpriseLibraryAuthenticationProviderType"];
            WindowsAuthenticationMethod authenticationMethod = (WindowsAuthenticationMethod)properties["WindowsAuthenticationMethod"];

            Project myProject = Vallevan.AddIns.Helper.DTEHelper.GetProjectByName((_DTE)projectManager.Dte, appProject);
            string projectDir = myProject.FullName;
            // FullName is the project file path; its directory name is the project folder,
            // e.g. C:\Src\App\App.csproj becomes C:\Src\App.
            projectDir = Path.GetDirectoryName(projectDir);

            // If the project folder has no app.config, Execute returns without making any change.
            string fileName = projectDir + "\\app.config";

            if (!System.IO.File.Exists(fileName))
                return;

            // Read file from project directory
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            // All three edits change the same in-memory document, and the file is written only
            // afterwards, so an exception in any edit leaves the file on disk as it was.
            UpdatePermissionProvider(doc, authenticationProvider, authenticationMethod, settings.AddInsInfo.SelectedProjectName);
            UpdateRoleProvider(doc, authenticationProvider, authenticationMethod, settings.AddInsInfo.SelectedProjectName);
            UpdateMembershipProvider(doc, authenticationProvider, authenticationMethod, settings.AddInsInfo.SelectedProjectName);

            // save file to project directory
            doc.Save(fileName);
		}

        private void UpdatePermissionProvider(XmlDocument doc, int authenticationProviderType, WindowsAuthenticationMethod authenticationMethod, string projectName)
        {
            XmlNode providerNode = doc.SelectSingleNode("//permissionProviders/add");

            int before = providerNode.Attributes.Count;
            // Walks backwards because each removal shifts the later indices down; with attributes
            // [name, x, y], i=2 removes y, i=1 removes x and i=0 keeps name, and none is skipped.
            for (int i = before - 1; i >= 0; i--)
            {
                XmlAttribute attribute = providerNode.Attributes[i];
                if (attribute.Name != "name" && attribute.Name != "type" && attribute.Name != "baseUrl")
                    providerNode.Attributes.Remove(attribute);
            }

            // Overwrites whatever provider type the entry named before.
            providerNode.Attributes["type"].Value = "Vallevan.Security.RemoteProvidersClient.WSE.RemotePermissionProviderClient, Vallevan.Security.RemoteProvidersClient.WSE";

            // An existing baseUrl keeps its place and only gets a new value; a new one is placed
            // directly after type.
            if (providerNode.Attributes["baseUrl"] == null)
            { 
                XmlAttribute newAttr = doc.CreateAttribute("baseUrl");
                newAttr.Value = "http://localhost/" + projectName + "/SecurityProviders/RemotePermissionProvider.asmx";
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["type"]);
            }
            else
                providerNode.Attributes["baseUrl"].Value = "http://localhost/" + projectName + "/SecurityProviders/RemotePermissionProvider.asmx";

            // The loop above strips this attribute, so it is inserted fresh here, right after
            // baseUrl.
            if (providerNode.Attributes["AuthenticationProviderType"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("AuthenticationProviderType");
                // The int is written in decimal, e.g. 2 becomes "2".
                newAttr.Value = authenticationProviderType.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["AuthenticationProviderType"].Value = authenticationProviderType.ToString();

            // Also inserted after baseUrl, so it lands before AuthenticationProviderType, and the
            // order becomes type, baseUrl, WindowsAuthenticationMethod,
            // AuthenticationProviderType.
            if (providerNode.Attributes["WindowsAuthenticationMethod"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("WindowsAuthenticationMethod");
                newAttr.Value = authenticationMethod.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["WindowsAuthenticationMethod"].Value = authenticationMethod.ToString();
        }

        /// <summary>
        /// Follows the same steps as UpdatePermissionProvider on the first
        /// roleManager/providers/add element, with the role provider client type and the
        /// RemoteRoleProvider.asmx endpoint.
        /// </summary>
        private void UpdateRoleProvider(XmlDocument doc, int authenticationProviderType, WindowsAuthenticationMethod authenticationMethod, string projectName)
        {
            XmlNode providerNode = doc.SelectSingleNode("//roleManager/providers/add");

            int before = providerNode.Attributes.Count;
            for (int i = before - 1; i >= 0; i--)
            {
                XmlAttribute attribute = providerNode.Attributes[i];
                // Unlike the permission entry, applicationName survives here, so the role provider
                // keeps its application scope.
                if (attribute.Name != "name" && attribute.Name != "type" && attribute.Name != "applicationName" && attribute.Name != "baseUrl")
                    providerNode.Attributes.Remove(attribute);
            }

            providerNode.Attributes["type"].Value = "Vallevan.Security.RemoteProvidersClient.WSE.RemoteRoleProviderClient, Vallevan.Security.RemoteProvidersClient.WSE";

            if (providerNode.Attributes["baseUrl"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("baseUrl");
                newAttr.Value = "http://localhost/" + projectName + "/SecurityProviders/RemoteRoleProvider.asmx";
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["type"]);
            }
            else
                providerNode.Attributes["baseUrl"].Value = "http://localhost/" + projectName + "/SecurityProviders/RemoteRoleProvider.asmx";

            if (providerNode.Attributes["AuthenticationProviderType"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("AuthenticationProviderType");
                newAttr.Value = authenticationProviderType.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["AuthenticationProviderType"].Value = authenticationProviderType.ToString();

            if (providerNode.Attributes["WindowsAuthenticationMethod"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("WindowsAuthenticationMethod");
                newAttr.Value = authenticationMethod.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["WindowsAuthenticationMethod"].Value = authenticationMethod.ToString();
        }

        /// <summary>
        /// Follows the same steps on the first membership/providers/add element, keeping name,
        /// type, applicationName and baseUrl, and pointing baseUrl at
        /// RemoteMembershipProvider.asmx.
        /// </summary>
        private void UpdateMembershipProvider(XmlDocument doc, int authenticationProviderType, WindowsAuthenticationMethod authenticationMethod, string projectName)
        {
            XmlNode providerNode = doc.SelectSingleNode("//membership/providers/add");

            int before = providerNode.Attributes.Count;
            for (int i = before - 1; i >= 0; i--)
            {
                XmlAttribute attribute = providerNode.Attributes[i];
                if (attribute.Name != "name" && attribute.Name != "type" && attribute.Name != "applicationName" && attribute.Name != "baseUrl")
                    providerNode.Attributes.Remove(attribute);
            }

            providerNode.Attributes["type"].Value = "Vallevan.Security.RemoteProvidersClient.WSE.RemoteMembershipProviderClient, Vallevan.Security.RemoteProvidersClient.WSE";

            if (providerNode.Attributes["baseUrl"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("baseUrl");
                newAttr.Value = "http://localhost/" + projectName + "/SecurityProviders/RemoteMembershipProvider.asmx";
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["type"]);
            }
            else
                providerNode.Attributes["baseUrl"].Value = "http://localhost/" + projectName + "/SecurityProviders/RemoteMembershipProvider.asmx";

            if (providerNode.Attributes["AuthenticationProviderType"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("AuthenticationProviderType");
                newAttr.Value = authenticationProviderType.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["AuthenticationProviderType"].Value = authenticationProviderType.ToString();

            if (providerNode.Attributes["WindowsAuthenticationMethod"] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute("WindowsAuthenticationMethod");
                newAttr.Value = authenticationMethod.ToString();
                providerNode.Attributes.InsertAfter(newAttr, providerNode.Attributes["baseUrl"]);
            }
            else
                providerNode.Attributes["WindowsAuthenticationMethod"].Value = authenticationMethod.ToString();
        }


	}
	#endregion

	#region Settings
	/// <summary>
	/// Reads the bag again on every getter call without caching, so a missing or wrongly typed key
	/// fails only when its property is read.
	/// </summary>
	public class TypedSettings
	{
		PropertyTable m_PropertyTable;
		Vallevan.Metadata.BusinessFramework m_BusinessFramework;
		public TypedSettings(PropertyTable propertyTable, Vallevan.Metadata.BusinessFramework businessFramework)
		{
			this.m_PropertyTable = propertyTable;
			this.m_BusinessFramework = businessFramework;
		}
		public string Channel
		{
			// The bag value must be a boxed Channel; the result is its name in lower case.
			get { return ((Channel)m_PropertyTable["Channel"]).ToString().ToLower(); }
		}

		public string Formatter
		{
			get { return ((Formatter)m_PropertyTable["Formatter"]).ToString().ToLower(); }
		}

		public int ServerPort
		{
			// The value is unboxed, so it must have been stored as an int.
			get { return (int)m_PropertyTable["ServerPort"]; }
		}

		public string ServerHost
		{
			get { return (string)m_PropertyTable["ServerHost"]; }
		}

		public string RemotingClientProject
		{
			get { return (string)m_PropertyTable["RemotingClientProject"]; }
		}

		public string ClientProject
		{
			get { return (string)m_PropertyTable["ClientProject"]; }
		}

		/// <summary>
		/// Returns the project name stored under this key; the enum kind is read from a separate
		/// key, RemotingServerProjectType.
		/// </summary>
		public string RemotingServerProject
		{
			get { return (string)m_PropertyTable["RemotingServerProject"]; }
		}

		public RemotingServerProject RemotingServerProjectType
		{
			get { return (RemotingServerProject)m_PropertyTable["RemotingServerProjectType"]; }
		}

		public string ClientNamespace
		{
			// Appends to NamespaceDataSets, e.g. "Acme.Data" gives "Acme.Data.Remoting.Client".
			get { return this.m_BusinessFramework.NamespaceDataSets + ".Remoting.Client"; }
		}
		public string ServerNamespace
		{
			// Builds from Namespace, not NamespaceDataSets, so the client and server namespaces
			// can have different roots.
			get { return this.m_BusinessFramework.Namespace + ".Remoting.Server"; }
		}
		public string ServerObjectPrefix
		{
			get { return "RemotingServer"; }
		}

		public string InterfacesAssemblyPath
		{
			get { return this.m_BusinessFramework.SecondFrameworkAssemblyPath; }
		}

		public string InterfacesAssembly
		{
			// Returns the assembly file name without its extension, worked out by
			// Util.GetAssemblyName.
			get { return Util.GetAssemblyName(this.m_BusinessFramework.SecondFrameworkAssemblyPath); }
		}

		public Vallevan.Metadata.BusinessFramework BusinessFramework
		{
			get { return this.m_BusinessFramework; }
		}

		public bool UseDatasetSurrogate
		{
			get { return (bool)m_PropertyTable["UseDatasetSurrogate"]; }
		}

	}

	public class Util
	{
		/// <summary>
		/// Returns the last path segment without its extension; e.g. C:\Lib\Acme.Interfaces.dll
		/// gives "Acme.Interfaces".
		/// </summary>
		public static string GetAssemblyName(string path)
		{
			string name = "";
			try
			{
				name = new FileInfo(path).Name;
			}
			catch(Exception e) when (e is ArgumentException || e is NotSupportedException)
			{
				// FileInfo rejects a URI string (the desktop framework with NotSupportedException);
				// retries on its local path.
				// A string that fails both ways throws from the Uri constructor.
				return GetAssemblyName(new Uri(path).LocalPath);
			}
			// The extension is the text from the last dot, so ".dll" strips 4 characters, and a
			// name with no extension comes back whole.
			return name.Substring(0, name.Length - new FileInfo(path).Extension.Length);
		}
	}
	#endregion

}
