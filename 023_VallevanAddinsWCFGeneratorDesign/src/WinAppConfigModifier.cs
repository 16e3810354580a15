/*
 * Regenerates the WCF client section of the client project's app.config from the add-in's
 * settings. Execute reads and validates the property bag and builds a base address from the
 * protocol, the port and the server project name. It then loads app.config, drops any existing
 * system.serviceModel and calls AddEndpoints and AddBindings. When permission-based authorization
 * is on, it also calls AddSecurityEndpoints and the three provider updates before saving.
 * AddEndpoints must run first because it creates the system.serviceModel and client elements that
 * the later methods look up by XPath, and every endpoint refers to the single binding
 * configuration named ValleVanBinding.
 */
using System;
using System.Collections.Generic;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Jalnora.Helper;

using Vallevan.Metadata;
using System.Xml;
using System.IO;

namespace Vallevan.Addins.WCFGenerator.Designers
{
    /// <summary>
    /// Member names are written verbatim through ToString into the config, both as each endpoint's
    /// binding attribute and as the element name under bindings, so they must keep WCF's exact
    /// casing.
    /// </summary>
    public enum WCFBinding
    {
        basicHttpBinding,
        wsHttpBinding,
        netTcpBinding
    }

    /// <summary>
    /// Only TransportWithMessageCredential is written as a value; Message is used just for its
    /// lower-cased name, which becomes the message element.
    /// </summary>
    public enum WCFSecurityMode
    {
        None,
        Transport,
        Message,
        TransportWithMessageCredential
    }

    /// <summary>
    /// Only UserName is emitted, as the clientCredentialType of the message element inside the
    /// binding's security element.
    /// </summary>
    public enum WCFClientCredentialType
    {
        None,
        Windows,
        UserName
    }

    /// <summary>
    /// IISServer drops the port from the base address and appends .svc to every endpoint address;
    /// the other two members keep the port and plain addresses.
    /// </summary>
    public enum WCFServerProject
    {
        ConsoleApplication,
        WindowsService,
        IISServer
    }

    /// <summary>
    /// Rewrites the client's app.config with one endpoint per business object plus a shared
    /// "ValleVanBinding". With permission-based authorization enabled, it also adds security
    /// endpoints and repoints the providers.
    /// </summary>
    public class WinAppConfigModifier : IAction
    {
        /// <summary>
        /// Throws ApplicationException when no client project name is given, or when
        /// permission-based authorization uses provider type 1 with a non-IIS server. Boolean.Parse
        /// and Int32.Parse also throw on malformed settings. Returns without writing anything when
        /// the client project folder has no app.config.
        /// </summary>
        public void Execute(IProjectManager projectManager, Settings settings)
        {
            PropertyTable pt = settings.PropertyBag;

            bool enabledPermissionBasedAuthorization = Boolean.Parse(pt["VallevanEnablePermissionBasedAuthorization"].ToString());            
            Int32 authenticationProviderType = Int32.Parse(pt["VallevanEnterpriseLibraryAuthenticationProviderType"].ToString());
            string applicationClientProjectName = pt["ApplicationClientProjectName"].ToString();

            if (String.IsNullOrEmpty(applicationClientProjectName))
                throw new ApplicationException("ApplicationClientProjectName must be provided");


            // These are direct unboxing casts, so the bag must already hold WCFServerProject and
            // WCFBinding values rather than strings.
            WCFServerProject serverType = (WCFServerProject)pt["ServerProjectType"];            
            WCFBinding binding = (WCFBinding)pt["Binding"];                       

            // The check runs before any file access, so a rejected combination leaves app.config
            // unchanged.
            if (enabledPermissionBasedAuthorization && authenticationProviderType == 1 && serverType != WCFServerProject.IISServer)
                throw new ApplicationException("ValleVan Security Database is not compatible with non web applications");


            string serverPath = (string)pt["outputPath"];
            

            if (String.IsNullOrEmpty(serverPath))
                serverPath = "http://localhost/";

            
            string serverPort = pt["ServerPort"].ToString();
            

            // IIS addresses carry no port; otherwise a value such as 8080 becomes ":8080".
            if (String.IsNullOrEmpty(serverPort) || serverType == WCFServerProject.IISServer)
                serverPort = "";
            else
                serverPort = ":" + serverPort;

            string serverProjectName = (string)pt["ServerProjectName"];
            if (String.IsNullOrEmpty(serverProjectName))
                serverProjectName = settings.AddInsInfo.SelectedProjectName;

            string protocol = "";
            if (binding != WCFBinding.netTcpBinding)
                protocol = "https://";
            else
                protocol = "net.tcp://";


            //CORRECT WRONG URI'S, IIS uses http
            if ((serverType != WCFServerProject.IISServer
                || serverType == WCFServerProject.IISServer
                && (enabledPermissionBasedAuthorization == false
                || authenticationProviderType != 1))
                && protocol.StartsWith("https"))
            {

                protocol = protocol.Remove(4, 1);
            }


            string baseUri = protocol + @"localhost" + serverPort + @"/" + serverProjectName;

            EnvDTE.Project clientProject = DTEHelper.GetProjectByName((EnvDTE._DTE)projectManager.Dte, applicationClientProjectName);

            string configPath = clientProject.FullName;

            // FullName is the project file's path, so its directory is where app.config is looked
            // for.
            configPath = Path.GetDirectoryName(configPath);

            //if app config is not there, return because
            //if it is a library project, there's no need to configure it
            if (!File.Exists(@configPath + @"\app.config"))
            {
                // Projects without app.config are left alone; the Save at the end is never
                // reached.
                return;
            }

            //open file for manipulation            
            XmlDocument doc = new XmlDocument();
            doc.Load(@configPath + @"\app.config");



            //delete system.serviceModel if existant            
            XmlNode systemServiceModel = doc.SelectSingleNode(@"//system.serviceModel");
            // Removing the previous section first lets the XPath lookups in AddBindings and
            // AddSecurityEndpoints find the section AddEndpoints creates instead of stale content.
            if (systemServiceModel != null)
                systemServiceModel.ParentNode.RemoveChild(systemServiceModel);


            BusinessFramework bf = settings.BusinessFramework;


            //Add WCFServices
            AddEndpoints(doc, bf, binding, baseUri, serverType);

            AddBindings(doc, binding, enabledPermissionBasedAuthorization, authenticationProviderType);


            #region "SECURITY ENDPOINTS"

            // Security endpoints are added after AddEndpoints, so they are prepended ahead of the
            // object endpoints in the same client element. The provider updates dereference the
            // permissionProviders, roleManager and membership provider entries, so those must
            // already exist in app.config.
            if (enabledPermissionBasedAuthorization)
            {
                AddSecurityEndpoints(doc, binding, baseUri, serverType);


                #region "Update Permission Provider"


                UpdatePermissionProvider(doc);



                #endregion

                #region "Update Role Provider"

                UpdateRoleProvider(doc);


                #endregion

                #region "Update Membership Provider"

                UpdateMembershipProvider(doc);


                #endregion



            }


            #endregion

            // Overwrites app.config in place with the rebuilt document.
            doc.Save(@configPath + @"\app.config");


        }

        #region PRIVATE METHODS

        private void AddSecurityEndpoints(System.Xml.XmlDocument doc, WCFBinding binding, string baseUrl, WCFServerProject server)
        {
            XmlNode client = doc.SelectSingleNode(@"//configuration/system.serviceModel/client");

            //permission
            XmlElement elementEndpoint = doc.CreateElement("endpoint");


            XmlAttribute attAddress = doc.CreateAttribute("address");
            attAddress.Value = baseUrl + @"/WCFPermissionProvider";
            if (server == WCFServerProject.IISServer)
                attAddress.Value += ".svc";

            elementEndpoint.Attributes.Append(attAddress);


            XmlAttribute attBinding = doc.CreateAttribute("binding");
            attBinding.Value = binding.ToString();

            elementEndpoint.Attributes.Append(attBinding);


            XmlAttribute attContractType = doc.CreateAttribute("contract");
            attContractType.Value = @"Vallevan.EnterpriseLibrary.Security.WCF.IWCFPermissionProvider";

            elementEndpoint.Attributes.Append(attContractType);


            XmlAttribute name = doc.CreateAttribute("name");
            name.Value = @"WCFPermissionProvider";

            elementEndpoint.Attributes.Append(name);


            XmlAttribute bindingConfig = doc.CreateAttribute("bindingConfiguration");
            bindingConfig.Value = "ValleVanBinding";

            elementEndpoint.Attributes.Append(bindingConfig);


            client.PrependChild(elementEndpoint);

            //membership
            elementEndpoint = doc.CreateElement("endpoint");


            attAddress = doc.CreateAttribute("address");
            attAddress.Value = baseUrl + @"/WCFMembershipProvider";
            if (server == WCFServerProject.IISServer)
                attAddress.Value += ".svc";

            elementEndpoint.Attributes.Append(attAddress);


            attBinding = doc.CreateAttribute("binding");
            attBinding.Value = binding.ToString();

            elementEndpoint.Attributes.Append(attBinding);


            attContractType = doc.CreateAttribute("contract");
            attContractType.Value = @"Vallevan.EnterpriseLibrary.Security.WCF.IWCFMembershipProvider";

            elementEndpoint.Attributes.Append(attContractType);


            name = doc.CreateAttribute("name");
            name.Value = @"WCFMembershipProvider";

            elementEndpoint.Attributes.Append(name);


            bindingConfig = doc.CreateAttribute("bindingConfiguration");
            bindingConfig.Value = "ValleVanBinding";

            elementEndpoint.Attributes.Append(bindingConfig);


            client.PrependChild(elementEndpoint);


            //role            
            elementEndpoint = doc.CreateElement("endpoint");


            attAddress = doc.CreateAttribute("address");
            attAddress.Value = baseUrl + @"/WCFRoleProvider";
            if (server == WCFServerProject.IISServer)
                attAddress.Value += ".svc";

            elementEndpoint.Attributes.Append(attAddress);


            attBinding = doc.CreateAttribute("binding");
            attBinding.Value = binding.ToString();

            elementEndpoint.Attributes.Append(attBinding);


            attContractType = doc.CreateAttribute("contract");
            attContractType.Value = @"Vallevan.EnterpriseLibrary.Security.WCF.IWCFRoleProvider";

            elementEndpoint.Attributes.Append(attContractType);


            name = doc.CreateAttribute("name");
            name.Value = @"WCFRoleProvider";

            elementEndpoint.Attributes.Append(name);


            bindingConfig = doc.CreateAttribute("bindingConfiguration");
            bindingConfig.Value = "ValleVanBinding";

            elementEndpoint.Attributes.Append(bindingConfig);


            client.PrependChild(elementEndpoint);

        }

        /// <summary>
        /// Appends a new system.serviceModel under configuration and fills its client element with
        /// one endpoint per object in bf.ObjectCollection. Because each endpoint is prepended, the
        /// saved order is the reverse of the collection. An empty collection still yields an empty
        /// client element.
        /// </summary>
        private void AddEndpoints(System.Xml.XmlDocument doc, BusinessFramework bf, WCFBinding binding, string baseUrl, WCFServerProject server)
        {
            XmlNode config = doc.SelectSingleNode(@"//configuration");

            XmlElement systemServiceModel = doc.CreateElement("system.serviceModel");
            config.AppendChild(systemServiceModel);




            XmlElement client = doc.CreateElement("client");

            foreach (FrameworkObject item in bf.ObjectCollection)
            {
                XmlElement elementEndpoint = doc.CreateElement("endpoint");


                XmlAttribute attAddress = doc.CreateAttribute("address");
                attAddress.Value = baseUrl + @"/" + item.DataAdapterName + "Service";
                if (server == WCFServerProject.IISServer)
                    attAddress.Value += ".svc";

                elementEndpoint.Attributes.Append(attAddress);


                XmlAttribute attBinding = doc.CreateAttribute("binding");
                attBinding.Value = binding.ToString();

                elementEndpoint.Attributes.Append(attBinding);


                XmlAttribute attContractType = doc.CreateAttribute("contract");
                // The contract uses ObjectName while the address and name use DataAdapterName. For
                // example, namespace Sales and object Order give
                // Sales.ServiceContracts.IOrderContract.
                attContractType.Value = bf.NamespaceDataSets + ".ServiceContracts.I" + item.ObjectName + "Contract";

                elementEndpoint.Attributes.Append(attContractType);


                XmlAttribute name = doc.CreateAttribute("name");
                name.Value = bf.NamespaceDataSets + ".ServiceImplementation." + item.DataAdapterName + "Service";

                elementEndpoint.Attributes.Append(name);


                XmlAttribute bindingConfig = doc.CreateAttribute("bindingConfiguration");
                bindingConfig.Value = "ValleVanBinding";

                elementEndpoint.Attributes.Append(bindingConfig);


                client.PrependChild(elementEndpoint);
            }

            // The client element is attached only after all its endpoints are built; AddBindings
            // later appends bindings after it.
            systemServiceModel.PrependChild(client);


        }

        /// <summary>
        /// Appends bindings, then an element named after the binding type, then a binding named
        /// ValleVanBinding to the system.serviceModel that AddEndpoints created. securityType is
        /// the provider type from Execute, and a security child is added only when securityEnabled
        /// is set and the type is 1.
        /// </summary>
        private void AddBindings(System.Xml.XmlDocument doc, WCFBinding binding, bool securityEnabled, Int32 securityType)
        {
            //Add Binding
            XmlNode systemServiceModel = doc.SelectSingleNode(@"//system.serviceModel");

            //create bindings node
            XmlElement bindings = doc.CreateElement("bindings");


            //create binding type node
            XmlElement httpBinding = doc.CreateElement(binding.ToString());


            //create binding without child binding elements just name and branding
            XmlElement elBinding = doc.CreateElement("binding");


            XmlAttribute attName = doc.CreateAttribute("name");
            attName.Value = "ValleVanBinding";

            elBinding.Attributes.Append(attName);


            XmlAttribute attMaxMessageSize = doc.CreateAttribute("maxReceivedMessageSize");
            // 524288 bytes is 512 × 1024, a 512 KB limit on received messages.
            attMaxMessageSize.Value = "524288";

            elBinding.Attributes.Append(attMaxMessageSize);

            // Produces a security element with mode TransportWithMessageCredential, holding a
            // message element with clientCredentialType UserName. This pairs with the https base
            // address that Execute keeps only in this same case.
            if (securityEnabled == true && securityType == 1)
            {
                //add security and transport with message credential client
                WCFSecurityMode mode = WCFSecurityMode.TransportWithMessageCredential;
                // create element security with mode attribute
                XmlElement security = doc.CreateElement("security");


                XmlAttribute attMode = doc.CreateAttribute("mode");
                attMode.Value = mode.ToString();

                security.Attributes.Append(attMode);


                // Lower-casing the enum name gives the element name "message".
                string messageElementName = WCFSecurityMode.Message.ToString().ToLower();

                WCFClientCredentialType clientType = WCFClientCredentialType.UserName;

                //create message element with client credentials attribute
                XmlElement message = doc.CreateElement(messageElementName);


                XmlAttribute attClientType = doc.CreateAttribute("clientCredentialType");
                attClientType.Value = clientType.ToString();

                message.Attributes.Append(attClientType);


                //append message to security
                security.AppendChild(message);


                //append security to binding
                elBinding.AppendChild(security);
            }

            httpBinding.AppendChild(elBinding);
            bindings.PrependChild(httpBinding);



            systemServiceModel.AppendChild(bindings);

        }

        /// <summary>
        /// Rewrites the first permission provider entry to point at the remote WCF client. Every
        /// attribute except name and type is removed, then type is replaced. Iterating from the
        /// last index down keeps the remaining indices valid while attributes are removed.
        /// </summary>
        private void UpdatePermissionProvider(XmlDocument doc)
        {
            XmlNode provider = doc.SelectSingleNode(@"//permissionProviders/add");

            int atts = provider.Attributes.Count;

            for (int i = atts - 1; i >= 0; i--)
            {
                XmlAttribute item = provider.Attributes[i];
                if (item.Name != "name" && item.Name != "type")
                {
                    provider.Attributes.Remove(item);
                }
            }

            provider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.WCF.WCFPermissionProvider, Vallevan.Security.RemoteProvidersClient.WCF";
        }

        /// <summary>
        /// Same rewrite as UpdatePermissionProvider, applied to the first role manager provider and
        /// keeping only name and type.
        /// </summary>
        private void UpdateRoleProvider(XmlDocument doc)
        {
            XmlNode provider = doc.SelectSingleNode(@"//roleManager/providers/add");

            int atts = provider.Attributes.Count;

            for (int i = atts - 1; i >= 0; i--)
            {
                XmlAttribute item = provider.Attributes[i];
                if (item.Name != "name" && item.Name != "type")
                {
                    provider.Attributes.Remove(item);
                }
            }

            provider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.WCF.WCFRoleProvider, Vallevan.Security.RemoteProvidersClient.WCF";
        }

        /// <summary>
        /// Like the other provider updates, but for the first membership provider, and it keeps
        /// applicationName as well as name and type.
        /// </summary>
        private void UpdateMembershipProvider(XmlDocument doc)
        {
            XmlNode provider = doc.SelectSingleNode(@"//membership/providers/add");

            int atts = provider.Attributes.Count;

            for (int i = atts - 1; i >= 0; i--)
            {
                XmlAttribute item = provider.Attributes[i];
                if (item.Name != "name" && item.Name != "type" && item.Name != "applicationName")
                {
                    provider.Attributes.Remove(item);
                }
            }

            provider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.WCF.WCFMembershipProvider, Vallevan.Security.RemoteProvidersClient.WCF";
        } 

        #endregion
    }
}
