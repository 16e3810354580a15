/*
 * Lets the configuration designer show, edit and save an AzMan permission provider as a node. The
 * design manager's Register runs two registrars with the same service provider: one maps the node
 * type to AzManPermissionProviderData, the other adds the commands that create and manage the
 * node. The node copies name, store location and application name out of the data object and
 * builds a new data object from its current values when asked.
 */
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Vallevan.EnterpriseLibrary.Security.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation;
using System;
using System.ComponentModel;
using Vallevan.EnterpriseLibrary.Security.AzMan.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AzManPermissionProvider.Design
{
    internal sealed class VallevanAzManPermissionProviderCommandRegistrar : CommandRegistrar
    {
        public VallevanAzManPermissionProviderCommandRegistrar(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override void Register()
        {
            // The node type is the child and PermissionProviderCollectionNode the parent, so the
            // add command is offered on provider collection nodes and can create more than one
            // provider there.
            base.AddMultipleChildNodeCommand("ValleVan AzMan Permission Provider", "Status", typeof(VallevanAzManPermissionProviderNode), typeof(PermissionProviderCollectionNode));
            // Gives the node the designer's standard commands on top of the add command.
            base.AddDefaultCommands(typeof(VallevanAzManPermissionProviderNode));
        }
    }

    public class VallevanAzManPermissionProviderConfigurationDesignManager : ConfigurationDesignManager
    {
        public VallevanAzManPermissionProviderConfigurationDesignManager()
        {
        }

        public override void Register(IServiceProvider serviceProvider)
        {
            // The node map ties the node type to its data type, so stored
            // AzManPermissionProviderData can be opened as this node.
            VallevanAzManPermissionProviderNodeMapRegistrar registrar1 = new VallevanAzManPermissionProviderNodeMapRegistrar(serviceProvider);
            registrar1.Register();
            VallevanAzManPermissionProviderCommandRegistrar registrar2 = new VallevanAzManPermissionProviderCommandRegistrar(serviceProvider);
            registrar2.Register();
        }
    }

    public class VallevanAzManPermissionProviderNode : PermissionProviderNode
    {
        private const string defaultApplicationName = "VallevanApplication";
        private const string defaultName = "ValleVanPermissionProvider";
        private const string defaultStoreageName = "msxml://";
        private string m_StorageName;
        private string m_ApplicationName;
        /// <summary>
        /// A node added from the designer starts with the default name, store location and
        /// application name of the constants above.
        /// </summary>
        public VallevanAzManPermissionProviderNode()
            : this(new AzManPermissionProviderData(defaultName, defaultStoreageName, defaultApplicationName))
        {
        }

        /// <summary>
        /// Every node, including one added with the parameterless constructor, is filled from a
        /// data object here, and null data throws.
        /// </summary>
        public VallevanAzManPermissionProviderNode(AzManPermissionProviderData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("azManAuthorizationProviderData");
            }
            // The node's name comes from the data's name, not from a separate field.
            base.Rename(data.Name);
            m_ApplicationName = data.ApplicationName;
            m_StorageName = data.StoreLocation;
        }

        [Category("General"),
        Required,
        Description("Application Name")]
        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set { m_ApplicationName = value; }
        }

        [Category("General"),
        Description("Storage Location"),
        Required]
        public string StorageName
        {
            get { return m_StorageName; }
            set { m_StorageName = value; }
        }

        /// <summary>
        /// Hidden from the property grid, because its content is only the name plus the two
        /// properties shown above.
        /// </summary>
        [Browsable(false)]
        public override PermissionProviderData PermissionProviderData
        {
            get
            {
                // Each read builds a fresh data object, so edits made to the node up to that point
                // are part of what gets saved.
                return new AzManPermissionProviderData(Name, StorageName, ApplicationName);
            }
        }
    }

    internal sealed class VallevanAzManPermissionProviderNodeMapRegistrar : NodeMapRegistrar
    {
        public VallevanAzManPermissionProviderNodeMapRegistrar(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override void Register()
        {
            // Registers the node and data pair so that several providers of this type can exist at
            // once.
            base.AddMultipleNodeMap("ValleVan Database Permission Provider", typeof(VallevanAzManPermissionProviderNode), typeof(AzManPermissionProviderData));
        }
    }
}
