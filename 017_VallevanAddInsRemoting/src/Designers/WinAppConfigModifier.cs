/*
 * When permission-based authorization is enabled in the settings, loads the app.config of the
 * project named as the client project, points its permission, role and membership providers at
 * remoting client types, and saves it in place. Execute reads the settings, finds the project
 * through the DTE helper, then hands one shared XmlDocument to the three update methods in turn.
 * The file is saved only after all three return. Each update method takes the first matching add
 * element, strips every attribute outside a short keep-list, then overwrites type.
 */
using System;
using System.Xml;
using EnvDTE;
using System.IO;


namespace Vallevan.Addins.Remoting.Designers
{
	internal class WinAppConfigModifier : Vallevan.AddIns.AddInsInterface.IAction
	{
		#region IAction Members

		public void Execute(Vallevan.AddIns.Helper.IProjectManager projectManager, Vallevan.AddIns.AddInsInterface.Settings settings)
		{
            #region Update app.config

            // Get Project Settings
            Jalnora.Helper.PropertyTable propertyTable = settings.PropertyBag;
            // bool.Parse accepts only "true" or "false" in any letter case, so any other value in
            // the property bag throws a FormatException.
            bool enableAuthorizationAndRoleBasedSecurity = bool.Parse(propertyTable["VallevanEnablePermissionBasedAuthorization"].ToString());
            // Returning here leaves app.config untouched.
            if (!enableAuthorizationAndRoleBasedSecurity) { return; }

            // Remote Server Project Settings
            string remoteServerClientName = propertyTable["ClientProject"].ToString();
            EnvDTE.Project remoteServerClientProject = Vallevan.AddIns.Helper.DTEHelper.GetProjectByName((EnvDTE._DTE)projectManager.Dte, remoteServerClientName);
            string remoteServerClientDir = remoteServerClientProject.FullName;
            // FullName is the project file path, so its directory name is the project folder,
            // e.g. C:\src\Client\Client.csproj gives C:\src\Client.
            remoteServerClientDir = Path.GetDirectoryName(remoteServerClientDir);

            // A client project without an app.config is skipped without error, and no file is
            // created.
            if (!File.Exists(remoteServerClientDir + @"\app.config")) { return; }
            XmlDocument doc = new XmlDocument();
            doc.Load(remoteServerClientDir + @"\app.config");

            UpdatePermissionProvider(doc);
            UpdateRoleProvider(doc);
            UpdateMembershipProvider(doc);

            // Writes back to the same path it was loaded from, replacing the original file.
            doc.Save(remoteServerClientDir + @"\app.config");

            #endregion Update app.config
		}

        private void UpdatePermissionProvider(XmlDocument doc)
        {
            #region Update permissionProviders

            // The // path searches the whole document and returns the first add in document order,
            // so only that entry is rewritten. The element must exist for the attribute work
            // below.
            XmlNode _nodePermissionProvider = doc.SelectSingleNode("//permissionProviders/add");

            // Setup RemoteProvider on client app.config
            #region Remove ClientService
            int idx = _nodePermissionProvider.Attributes.Count;

            // Walking backwards keeps the remaining indices valid while removing. For example,
            // with name, type and description at indices 0 to 2, removing index 2 leaves name and
            // type at 0 and 1.
            for (int i = idx - 1; i >= 0; i--)
            {
                XmlAttribute attr = _nodePermissionProvider.Attributes[i];

                if (attr.Name != "name" &&
                    attr.Name != "type")
                {
                    _nodePermissionProvider.Attributes.Remove(attr);
                }
            }


            #endregion Remove ClientService

            #region Provider

            // The type attribute must already exist, because the indexer is read, not created; the
            // loop above never removes it.
            _nodePermissionProvider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.RemotePermissionProviderRemotingClient, Vallevan.Security.RemoteProvidersClient";

            #endregion Provider


            #endregion Update permissionProviders
        }

        private void UpdateRoleProvider(XmlDocument doc)
        {
            #region Update RoleProvider

            // Same first-match rule as the permission provider, here under roleManager/providers.
            XmlNode _nodeRoleProvider = doc.SelectSingleNode("//roleManager/providers/add");

            // Setup RemoteProvider on client app.config
            #region Remove ClientService
            int idx = _nodeRoleProvider.Attributes.Count;

            for (int i = idx - 1; i >= 0; i--)
            {
                XmlAttribute attr = _nodeRoleProvider.Attributes[i];

                if (attr.Name != "name" &&
                    attr.Name != "type" )
                {
                    _nodeRoleProvider.Attributes.Remove(attr);
                }
            }


            #endregion Remove ClientService

            #region Provider

            _nodeRoleProvider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.RemoteRoleProviderRemotingClient, Vallevan.Security.RemoteProvidersClient";

            #endregion Provider
            #endregion Update RoleProvider
        }

        private void UpdateMembershipProvider(XmlDocument doc)
        {
            #region Update MembershipProvider

            XmlNode _nodeMembershipProvider = doc.SelectSingleNode("//membership/providers/add");

            // Setup RemoteProvider on client app.config
            #region Remove ClientService
            int idx = _nodeMembershipProvider.Attributes.Count;

            for (int i = idx - 1; i >= 0; i--)
            {
                XmlAttribute attr = _nodeMembershipProvider.Attributes[i];

                // Unlike the other two providers, membership also keeps applicationName, so three
                // attributes survive.
                if (attr.Name != "name" &&
                    attr.Name != "type" &&
                    attr.Name != "applicationName"
                    )
                {
                    _nodeMembershipProvider.Attributes.Remove(attr);
                }
            }


            #endregion Remove ClientService

            #region Provider

            // Only type changes; the kept name and applicationName values stay as they were.
            _nodeMembershipProvider.Attributes["type"].Value = @"Vallevan.Security.RemoteProvidersClient.RemoteMembershipProviderRemotingClient, Vallevan.Security.RemoteProvidersClient";

            #endregion Provider

            #endregion Update MembershipProvider

        }
		#endregion
	}
}
