// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the services of a
// work item, looked up in its parents when it has none of the type.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class ServiceCollection
	{
		private WorkItem m_Owner;
		private Dictionary<Type, object> m_Services = new Dictionary<Type, object>();

		internal ServiceCollection(WorkItem owner)
		{
			m_Owner = owner;
		}

		public void Add<TService>(TService serviceInstance)
		{
			Add(typeof(TService), serviceInstance);
		}

		public void Add(Type serviceType, object serviceInstance)
		{
			if (m_Services.ContainsKey(serviceType))
				throw new ArgumentException("A service of type " + serviceType.FullName + " is already registered");
			m_Services.Add(serviceType, serviceInstance);
		}

		/// <summary>
		/// Builds a TService (with its dependencies) and registers it as TRegisterAs.
		/// </summary>
		public TRegisterAs AddNew<TService, TRegisterAs>() where TService : TRegisterAs
		{
			object service = m_Owner.BuildNew(typeof(TService));
			Add(typeof(TRegisterAs), service);
			return (TRegisterAs)service;
		}

		public TService Get<TService>()
		{
			return (TService)Get(typeof(TService), false);
		}

		public TService Get<TService>(bool ensureExists)
		{
			return (TService)Get(typeof(TService), ensureExists);
		}

		public object Get(Type serviceType, bool ensureExists)
		{
			for (WorkItem workItem = m_Owner; workItem != null; workItem = workItem.Parent)
			{
				object service;
				if (workItem.Services.m_Services.TryGetValue(serviceType, out service))
					return service;
			}
			if (ensureExists)
				throw new ServiceMissingException(serviceType);
			return null;
		}
	}

	public class ServiceMissingException : Exception
	{
		public ServiceMissingException(Type serviceType)
			: base("No service of type " + serviceType.FullName + " is registered")
		{
		}
	}
}
