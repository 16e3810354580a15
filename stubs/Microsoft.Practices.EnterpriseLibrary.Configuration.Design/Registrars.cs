// Plain stand-in for the configuration console's registration bases (Microsoft.Practices.EnterpriseLibrary.Configuration.Design):
// a design manager registers, through the services the console hands it, which node class stands for
// which configuration data class and which commands add a node under which parent.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design
{
	public abstract class ConfigurationDesignManager
	{
		public virtual void Register(IServiceProvider serviceProvider)
		{
		}
	}

	/// <summary>
	/// Is told the node class of each configuration data class.
	/// </summary>
	public class NodeCreationService
	{
		public void AddNodeCreationEntry(string displayName, Type nodeType, Type configurationType)
		{
		}
	}

	/// <summary>
	/// A command that adds a new node of one class under a node of another.
	/// </summary>
	public class AddChildNodeCommand
	{
		private string m_Text;
		private Type m_NodeType;
		private Type m_ParentType;

		public AddChildNodeCommand(string text, string longText, Type nodeType, Type parentType)
		{
			m_Text = text;
			m_NodeType = nodeType;
			m_ParentType = parentType;
		}

		public Type NodeType { get { return m_NodeType; } }

		public ConfigurationNode Execute(ConfigurationNode parent)
		{
			if (!m_ParentType.IsInstanceOfType(parent))
			{
				throw new InvalidOperationException(m_Text + " adds a node only under a " + m_ParentType.Name);
			}
			ConfigurationNode node = (ConfigurationNode)Activator.CreateInstance(m_NodeType);
			parent.AddNode(node);
			return node;
		}
	}

	public class UICommandService
	{
		private List<AddChildNodeCommand> m_Commands = new List<AddChildNodeCommand>();
		private List<Type> m_DefaultCommandNodeTypes = new List<Type>();

		public IList<AddChildNodeCommand> Commands { get { return m_Commands; } }
		public IList<Type> DefaultCommandNodeTypes { get { return m_DefaultCommandNodeTypes; } }
	}

	public abstract class NodeMapRegistrar
	{
		private IServiceProvider m_ServiceProvider;

		protected NodeMapRegistrar(IServiceProvider serviceProvider)
		{
			m_ServiceProvider = serviceProvider;
		}

		public abstract void Register();

		protected void AddMultipleNodeMap(string displayName, Type nodeType, Type configurationType)
		{
			((NodeCreationService)m_ServiceProvider.GetService(typeof(NodeCreationService))).AddNodeCreationEntry(displayName, nodeType, configurationType);
		}
	}

	public abstract class CommandRegistrar
	{
		private IServiceProvider m_ServiceProvider;

		protected CommandRegistrar(IServiceProvider serviceProvider)
		{
			m_ServiceProvider = serviceProvider;
		}

		public abstract void Register();

		protected void AddMultipleChildNodeCommand(string text, string longText, Type nodeType, Type parentType)
		{
			CommandService.Commands.Add(new AddChildNodeCommand(text, longText, nodeType, parentType));
		}

		/// <summary>
		/// The console's rename, remove and move commands for nodes of that class.
		/// </summary>
		protected void AddDefaultCommands(Type nodeType)
		{
			CommandService.DefaultCommandNodeTypes.Add(nodeType);
		}

		private UICommandService CommandService
		{
			get { return (UICommandService)m_ServiceProvider.GetService(typeof(UICommandService)); }
		}
	}
}
