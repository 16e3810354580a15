// Stand-in for the Authorization Manager COM interop (Microsoft.Interop.Security.AzRoles): the
// applications, operations, tasks, roles and client contexts of an XML store (see
// AzAuthorizationStoreClass). A new object is written to the file when it is submitted; a
// deletion at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml;

namespace Microsoft.Interop.Security.AzRoles
{
	public interface IAzApplication
	{
		string Name { get; }
		IEnumerable Operations { get; }
		IEnumerable Roles { get; }
		void Submit(int lFlags, object varReserved);
		IAzOperation CreateOperation(string bstrOperationName, object varReserved);
		IAzOperation OpenOperation(string bstrOperationName, object varReserved);
		void DeleteOperation(string bstrOperationName, object varReserved);
		IAzTask OpenTask(string bstrTaskName, object varReserved);
		IAzRole OpenRole(string bstrRoleName, object varReserved);
		IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved);
	}

	public interface IAzOperation
	{
		string Name { get; }
		string Description { get; set; }
		int OperationID { get; set; }
		void Submit(int lFlags, object varReserved);
	}

	public interface IAzTask
	{
		/// <summary>
		/// The names of the task's operations, as an object array.
		/// </summary>
		object Operations { get; }
	}

	public interface IAzRole
	{
		object Tasks { get; }
		object Operations { get; }
	}

	public interface IAzClientContext
	{
		/// <summary>
		/// The names of the roles whose members include the context's user; "" is the application
		/// itself (the store has no scopes).
		/// </summary>
		object GetRoles(string bstrScopeName);
	}

	/// <summary>
	/// One element of the store: created detached under its parent, added to it on Submit.
	/// </summary>
	internal class AzObject
	{
		protected readonly AzAuthorizationStoreClass m_Store;
		protected readonly XmlElement m_Parent;
		protected readonly XmlElement m_Element;

		public AzObject(AzAuthorizationStoreClass store, XmlElement parent, XmlElement element)
		{
			m_Store = store;
			m_Parent = parent;
			m_Element = element;
		}

		protected AzObject(AzObject other)
			: this(other.m_Store, other.m_Parent, other.m_Element)
		{
		}

		public static AzObject Create(AzAuthorizationStoreClass store, XmlElement parent, string kind, string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				throw new COMException("The name is empty.", AzAuthorizationStoreClass.E_INVALIDARG);
			}
			if (Find(parent, kind, name) != null)
			{
				throw new COMException(kind + " " + name + " already exists.", AzAuthorizationStoreClass.ERROR_ALREADY_EXISTS);
			}
			XmlElement element = parent.OwnerDocument.CreateElement(kind);
			element.SetAttribute("Name", name);
			return new AzObject(store, parent, element);
		}

		public static AzObject Open(AzAuthorizationStoreClass store, XmlElement parent, string kind, string name)
		{
			XmlElement element = Find(parent, kind, name);
			if (element == null)
			{
				throw new COMException(kind + " " + name + " not found.", AzAuthorizationStoreClass.ERROR_NOT_FOUND);
			}
			return new AzObject(store, parent, element);
		}

		protected static XmlElement Find(XmlElement parent, string kind, string name)
		{
			foreach (XmlElement element in Children(parent, kind))
			{
				if (element.GetAttribute("Name") == name)
				{
					return element;
				}
			}
			return null;
		}

		protected static List<XmlElement> Children(XmlElement parent, string kind)
		{
			List<XmlElement> children = new List<XmlElement>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == kind)
				{
					children.Add((XmlElement)node);
				}
			}
			return children;
		}

		protected object[] Texts(string kind)
		{
			List<XmlElement> children = Children(m_Element, kind);
			object[] texts = new object[children.Count];
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i] = children[i].InnerText;
			}
			return texts;
		}

		public string Name
		{
			get { return m_Element.GetAttribute("Name"); }
		}

		public virtual void Submit(int lFlags, object varReserved)
		{
			if (m_Element.ParentNode == null)
			{
				if (Find(m_Parent, m_Element.Name, Name) != null)
				{
					throw new COMException(m_Element.Name + " " + Name + " already exists.", AzAuthorizationStoreClass.ERROR_ALREADY_EXISTS);
				}
				m_Parent.AppendChild(m_Element);
			}
			m_Store.Submit(0, null);
		}
	}

	internal class AzApplication : AzObject, IAzApplication
	{
		public AzApplication(AzObject application)
			: base(application)
		{
		}

		/// <summary>
		/// A copy, so that operations may be deleted while it is walked.
		/// </summary>
		public IEnumerable Operations
		{
			get { return Children(m_Element, "AzOperation").ConvertAll<IAzOperation>(delegate(XmlElement e) { return new AzOperation(new AzObject(m_Store, m_Element, e)); }); }
		}

		public IEnumerable Roles
		{
			get { return Children(m_Element, "AzRole").ConvertAll<IAzRole>(delegate(XmlElement e) { return new AzRole(new AzObject(m_Store, m_Element, e)); }); }
		}

		public IAzOperation CreateOperation(string bstrOperationName, object varReserved)
		{
			return new AzOperation(Create(m_Store, m_Element, "AzOperation", bstrOperationName));
		}

		public IAzOperation OpenOperation(string bstrOperationName, object varReserved)
		{
			return new AzOperation(Open(m_Store, m_Element, "AzOperation", bstrOperationName));
		}

		/// <summary>
		/// Removes the operation and every task's and role's link to it.
		/// </summary>
		public void DeleteOperation(string bstrOperationName, object varReserved)
		{
			XmlElement operation = Find(m_Element, "AzOperation", bstrOperationName);
			if (operation == null)
			{
				throw new COMException("AzOperation " + bstrOperationName + " not found.", AzAuthorizationStoreClass.ERROR_NOT_FOUND);
			}
			m_Element.RemoveChild(operation);
			List<XmlElement> holders = Children(m_Element, "AzTask");
			holders.AddRange(Children(m_Element, "AzRole"));
			foreach (XmlElement holder in holders)
			{
				foreach (XmlElement link in Children(holder, "OperationLink"))
				{
					if (link.InnerText == bstrOperationName)
					{
						holder.RemoveChild(link);
					}
				}
			}
			m_Store.Submit(0, null);
		}

		public IAzTask OpenTask(string bstrTaskName, object varReserved)
		{
			return new AzTask(Open(m_Store, m_Element, "AzTask", bstrTaskName));
		}

		public IAzRole OpenRole(string bstrRoleName, object varReserved)
		{
			return new AzRole(Open(m_Store, m_Element, "AzRole", bstrRoleName));
		}

		/// <summary>
		/// The user of the context is the name Mono gives the identity of the token.
		/// </summary>
		public IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved)
		{
			return new AzClientContext(m_Element, new WindowsIdentity(new IntPtr((long)ullTokenHandle)).Name);
		}
	}

	internal class AzOperation : AzObject, IAzOperation
	{
		public AzOperation(AzObject operation)
			: base(operation)
		{
		}

		public string Description
		{
			get { return m_Element.GetAttribute("Description"); }
			set { m_Element.SetAttribute("Description", value); }
		}

		public int OperationID
		{
			get { return m_Element.HasAttribute("OperationID") ? Int32.Parse(m_Element.GetAttribute("OperationID")) : 0; }
			set { m_Element.SetAttribute("OperationID", value.ToString()); }
		}

		/// <summary>
		/// Operation ids are unique within the application.
		/// </summary>
		public override void Submit(int lFlags, object varReserved)
		{
			foreach (XmlElement other in Children(m_Parent, "AzOperation"))
			{
				if (other != m_Element && other.GetAttribute("OperationID") == m_Element.GetAttribute("OperationID"))
				{
					throw new COMException("Operation id " + OperationID + " is already used by " + other.GetAttribute("Name") + ".", AzAuthorizationStoreClass.ERROR_ALREADY_EXISTS);
				}
			}
			base.Submit(lFlags, varReserved);
		}
	}

	internal class AzTask : AzObject, IAzTask
	{
		public AzTask(AzObject task)
			: base(task)
		{
		}

		public object Operations
		{
			get { return Texts("OperationLink"); }
		}
	}

	internal class AzRole : AzObject, IAzRole
	{
		public AzRole(AzObject role)
			: base(role)
		{
		}

		public object Tasks
		{
			get { return Texts("TaskLink"); }
		}

		public object Operations
		{
			get { return Texts("OperationLink"); }
		}
	}

	internal class AzClientContext : IAzClientContext
	{
		private XmlElement m_Application;
		private string m_UserName;

		public AzClientContext(XmlElement application, string userName)
		{
			m_Application = application;
			m_UserName = userName;
		}

		public object GetRoles(string bstrScopeName)
		{
			if (!String.IsNullOrEmpty(bstrScopeName))
			{
				throw new COMException("Scope " + bstrScopeName + " not found.", AzAuthorizationStoreClass.ERROR_NOT_FOUND);
			}
			List<object> roles = new List<object>();
			// A role counts only when one of its own Member elements holds the user's name,
			// compared ignoring case; unlike Authorization Manager, which also grants a role
			// through the Windows groups in the token and through application groups, no group
			// membership is looked at here.
			foreach (XmlElement role in m_Application.SelectNodes("AzRole"))
			{
				foreach (XmlElement member in role.SelectNodes("Member"))
				{
					if (String.Equals(member.InnerText, m_UserName, StringComparison.OrdinalIgnoreCase))
					{
						roles.Add(role.GetAttribute("Name"));
						break;
					}
				}
			}
			return roles.ToArray();
		}
	}
}
