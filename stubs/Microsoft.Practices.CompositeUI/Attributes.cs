// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the injection
// attributes that name a service, a state entry or a command handler.
using System;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>
	/// The member gets the service of its type (or of Type) from the work item being built in; a
	/// member of type WorkItem gets that work item.
	/// </summary>
	public sealed class ServiceDependencyAttribute : ParameterAttribute
	{
		private Type m_Type;
		private bool m_Required = true;

		public Type Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public bool Required
		{
			get { return m_Required; }
			set { m_Required = value; }
		}

		public override object GetValue(IBuilderContext context, Type memberType)
		{
			WorkItem workItem = (WorkItem)context.Locator.Get(typeof(WorkItem));
			Type serviceType = m_Type ?? memberType;
			if (serviceType == typeof(WorkItem))
				return workItem;
			return workItem.Services.Get(serviceType, m_Required);
		}
	}

	/// <summary>
	/// The member gets the entry of the work item's State under the key.
	/// </summary>
	public sealed class StateAttribute : ParameterAttribute
	{
		private string m_StateKey;

		public StateAttribute(string stateKey)
		{
			m_StateKey = stateKey;
		}

		public string StateKey
		{
			get { return m_StateKey; }
		}

		public override object GetValue(IBuilderContext context, Type memberType)
		{
			return ((WorkItem)context.Locator.Get(typeof(WorkItem))).State[m_StateKey];
		}
	}
}

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>
	/// Keeps each [State] property of an object built in a work item equal to its state entry: the
	/// property is set again whenever the entry is.
	/// </summary>
	public class StateStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			WorkItem workItem = context.Locator.Get(typeof(WorkItem)) as WorkItem;
			if (existing != null && workItem != null)
			{
				foreach (System.Reflection.PropertyInfo property in existing.GetType().GetProperties())
				{
					StateAttribute attribute = (StateAttribute)Attribute.GetCustomAttribute(property, typeof(StateAttribute));
					if (attribute != null && property.CanWrite)
					{
						object target = existing;
						System.Reflection.PropertyInfo stateProperty = property;
						workItem.State.StateChanged += delegate(object sender, StateChangedEventArgs e)
						{
							if (e.Key == attribute.StateKey)
								stateProperty.SetValue(target, e.NewValue, null);
						};
					}
				}
			}
			return base.BuildUp(context, typeToBuild, existing, idToBuild);
		}
	}
}
