// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): commands, the
// adapters that join their invokers (menu items, buttons) to them, and the strategy that joins the
// [CommandHandler] methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.Commands
{
	public enum CommandStatus
	{
		Enabled,
		Disabled,
		Unavailable
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
	public sealed class CommandHandlerAttribute : Attribute
	{
		private string m_CommandName;

		public CommandHandlerAttribute(string commandName)
		{
			m_CommandName = commandName;
		}

		public string CommandName
		{
			get { return m_CommandName; }
		}
	}

	public class Command
	{
		private CommandStatus m_Status = CommandStatus.Enabled;
		private List<CommandAdapter> m_Adapters = new List<CommandAdapter>();
		private ICommandAdapterMapService m_MapService;

		public event EventHandler ExecuteAction;
		public event EventHandler Changed;

		[ServiceDependency(Required = false)]
		public ICommandAdapterMapService MapService
		{
			get { return m_MapService; }
			set { m_MapService = value; }
		}

		public CommandStatus Status
		{
			get { return m_Status; }
			set
			{
				m_Status = value;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		public IList<CommandAdapter> Adapters
		{
			get { return m_Adapters.AsReadOnly(); }
		}

		/// <summary>
		/// Runs the handlers while the command is enabled.
		/// </summary>
		public void Execute()
		{
			if (m_Status == CommandStatus.Enabled && ExecuteAction != null)
				ExecuteAction(this, EventArgs.Empty);
		}

		/// <summary>
		/// The invoker's event runs the command, through the adapter the map service gives for the
		/// invoker's type.
		/// </summary>
		public void AddInvoker(object invoker, string eventName)
		{
			CommandAdapter adapter = m_MapService.CreateAdapter(invoker.GetType());
			adapter.AddInvoker(invoker, eventName);
			AddCommandAdapter(adapter);
		}

		public void RemoveInvoker(object invoker, string eventName)
		{
			foreach (CommandAdapter adapter in m_Adapters.ToArray())
			{
				if (adapter.ContainsInvoker(invoker))
				{
					adapter.RemoveInvoker(invoker, eventName);
					if (adapter.InvokerCount == 0)
						RemoveCommandAdapter(adapter);
				}
			}
		}

		public void AddCommandAdapter(CommandAdapter adapter)
		{
			m_Adapters.Add(adapter);
			adapter.BindCommand(this);
		}

		public void RemoveCommandAdapter(CommandAdapter adapter)
		{
			m_Adapters.Remove(adapter);
			adapter.UnbindCommand(this);
		}
	}

	public abstract class CommandAdapter
	{
		private List<Command> m_Commands = new List<Command>();

		public abstract void AddInvoker(object invoker, string eventName);
		public abstract void RemoveInvoker(object invoker, string eventName);
		public abstract bool ContainsInvoker(object invoker);
		public abstract int InvokerCount { get; }

		public virtual void BindCommand(Command command)
		{
			m_Commands.Add(command);
			command.Changed += OnCommandChanged;
			OnCommandChanged(command, EventArgs.Empty);
		}

		public virtual void UnbindCommand(Command command)
		{
			m_Commands.Remove(command);
			command.Changed -= OnCommandChanged;
		}

		protected virtual void OnCommandChanged(object sender, EventArgs e)
		{
		}

		protected virtual void FireCommand()
		{
			foreach (Command command in m_Commands.ToArray())
				command.Execute();
		}
	}

	/// <summary>
	/// Fires the command when an invoker raises the named event; enables or disables (and hides, when
	/// unavailable) the invokers that have Enabled and Visible properties.
	/// </summary>
	public class EventCommandAdapter<TInvoker> : CommandAdapter
	{
		private Dictionary<object, List<KeyValuePair<EventInfo, Delegate>>> m_Invokers = new Dictionary<object, List<KeyValuePair<EventInfo, Delegate>>>();

		public override void AddInvoker(object invoker, string eventName)
		{
			EventInfo eventInfo = invoker.GetType().GetEvent(eventName);
			Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(EventCommandAdapter<TInvoker>).GetMethod("InvokerEventHandler", BindingFlags.NonPublic | BindingFlags.Instance));
			eventInfo.AddEventHandler(invoker, handler);
			List<KeyValuePair<EventInfo, Delegate>> handlers;
			if (!m_Invokers.TryGetValue(invoker, out handlers))
				m_Invokers.Add(invoker, handlers = new List<KeyValuePair<EventInfo, Delegate>>());
			handlers.Add(new KeyValuePair<EventInfo, Delegate>(eventInfo, handler));
		}

		public override void RemoveInvoker(object invoker, string eventName)
		{
			List<KeyValuePair<EventInfo, Delegate>> handlers;
			if (m_Invokers.TryGetValue(invoker, out handlers))
			{
				foreach (KeyValuePair<EventInfo, Delegate> pair in handlers)
					pair.Key.RemoveEventHandler(invoker, pair.Value);
				m_Invokers.Remove(invoker);
			}
		}

		public override bool ContainsInvoker(object invoker)
		{
			return m_Invokers.ContainsKey(invoker);
		}

		public override int InvokerCount
		{
			get { return m_Invokers.Count; }
		}

		protected void InvokerEventHandler(object sender, EventArgs e)
		{
			FireCommand();
		}

		protected override void OnCommandChanged(object sender, EventArgs e)
		{
			Command command = (Command)sender;
			foreach (object invoker in m_Invokers.Keys)
			{
				SetProperty(invoker, "Enabled", command.Status == CommandStatus.Enabled);
				SetProperty(invoker, "Visible", command.Status != CommandStatus.Unavailable);
			}
		}

		private static void SetProperty(object invoker, string name, bool value)
		{
			PropertyInfo property = invoker.GetType().GetProperty(name, typeof(bool));
			if (property != null && property.CanWrite)
				property.SetValue(invoker, value, null);
		}
	}

	public interface ICommandAdapterMapService
	{
		void Register(Type invokerType, Type adapterType);
		void UnRegister(Type invokerType);
		CommandAdapter CreateAdapter(Type invokerType);
	}

	/// <summary>
	/// An invoker gets the adapter registered for its type or the nearest of its base types.
	/// </summary>
	public class CommandAdapterMapService : ICommandAdapterMapService
	{
		private Dictionary<Type, Type> m_Map = new Dictionary<Type, Type>();

		public void Register(Type invokerType, Type adapterType)
		{
			m_Map[invokerType] = adapterType;
		}

		public void UnRegister(Type invokerType)
		{
			m_Map.Remove(invokerType);
		}

		public CommandAdapter CreateAdapter(Type invokerType)
		{
			for (Type type = invokerType; type != null; type = type.BaseType)
			{
				Type adapterType;
				if (m_Map.TryGetValue(type, out adapterType))
					return (CommandAdapter)Activator.CreateInstance(adapterType);
			}
			throw new InvalidOperationException("No command adapter is registered for " + invokerType.FullName);
		}
	}

	/// <summary>
	/// Adds each [CommandHandler] method of the object built to the command of that name, as the
	/// work item it is built in finds it (its own, else a parent's, else a new one of its own).
	/// </summary>
	public class CommandStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			WorkItem workItem = context.Locator.Get(typeof(WorkItem)) as WorkItem;
			if (existing != null && workItem != null)
			{
				foreach (KeyValuePair<string, EventHandler> handler in GetHandlers(existing))
					workItem.Commands[handler.Key].ExecuteAction += handler.Value;
			}
			return base.BuildUp(context, typeToBuild, existing, idToBuild);
		}

		/// <summary>
		/// The command names and handler delegates of an object's [CommandHandler] methods.
		/// </summary>
		public static List<KeyValuePair<string, EventHandler>> GetHandlers(object target)
		{
			List<KeyValuePair<string, EventHandler>> handlers = new List<KeyValuePair<string, EventHandler>>();
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				foreach (CommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
				{
					EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), target, method);
					handlers.Add(new KeyValuePair<string, EventHandler>(attribute.CommandName, handler));
				}
			}
			return handlers;
		}
	}
}
