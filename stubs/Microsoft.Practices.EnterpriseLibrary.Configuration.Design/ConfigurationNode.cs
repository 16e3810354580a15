// Plain stand-in for the configuration console's node base (Microsoft.Practices.EnterpriseLibrary.Configuration.Design):
// a named node in a tree that reports renames (nothing here removes a node, so Removed is never raised).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design
{
	public class ConfigurationNodeChangedEventArgs : EventArgs
	{
		private ConfigurationNode m_Node;

		public ConfigurationNodeChangedEventArgs(ConfigurationNode node)
		{
			m_Node = node;
		}

		public ConfigurationNode Node
		{
			get { return m_Node; }
		}
	}

	public abstract class ConfigurationNode : IDisposable
	{
		private string m_Name;
		private List<ConfigurationNode> m_Nodes = new List<ConfigurationNode>();

		public event EventHandler<ConfigurationNodeChangedEventArgs> Renamed;
		public event EventHandler<ConfigurationNodeChangedEventArgs> Removed;

		protected ConfigurationNode()
		{
		}

		protected ConfigurationNode(string name)
		{
			m_Name = name;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public IList<ConfigurationNode> Nodes
		{
			get { return m_Nodes.AsReadOnly(); }
		}

		public void Rename(string name)
		{
			m_Name = name;
			if (Renamed != null)
			{
				Renamed(this, new ConfigurationNodeChangedEventArgs(this));
			}
		}

		public void AddNode(ConfigurationNode node)
		{
			m_Nodes.Add(node);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>
	/// Moves a node's Removed and Renamed subscriptions from the node it referred to onto the node it
	/// now refers to.
	/// </summary>
	public static class LinkNodeHelper
	{
		public static T CreateReference<T>(ConfigurationNode oldReference, ConfigurationNode newReference, EventHandler<ConfigurationNodeChangedEventArgs> removedHandler, EventHandler<ConfigurationNodeChangedEventArgs> renamedHandler) where T : ConfigurationNode
		{
			if (oldReference != null)
			{
				oldReference.Removed -= removedHandler;
				oldReference.Renamed -= renamedHandler;
			}
			if (newReference != null)
			{
				newReference.Removed += removedHandler;
				newReference.Renamed += renamedHandler;
			}
			return (T)newReference;
		}
	}
}
