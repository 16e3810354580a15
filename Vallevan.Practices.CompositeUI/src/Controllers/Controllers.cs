/*
 * Holds the controllers behind simple forms and work-with lists. SimpleControllerBase keeps the
 * edited object and its mode, and Save sends the object to insert, delete or update.
 * SimpleController<T> casts the object to T for typed overrides. SimpleWorkWithController<T> opens
 * a form for an object by adding a child SimpleWorkItem<T> that shows the SmartPart in a given
 * mode.
 */
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;

namespace Vallevan.Practices.CompositeUI.Controllers
{
	/// <summary>
	/// Saves the object of a form by its mode: inserted, deleted, or else updated.
	/// </summary>
	public abstract class SimpleControllerBase : Controller
	{
		/// <summary>
		/// Save passes this value as it stands; set Instance and Mode before calling Save.
		/// </summary>
		private object m_Instance;
		private VallevanMode m_Mode;

		public object Instance
		{
			get { return m_Instance; }
			set { m_Instance = value; }
		}

		public VallevanMode Mode
		{
			get { return m_Mode; }
			set { m_Mode = value; }
		}

		/// <summary>
		/// Every mode other than Insert and Delete goes to update. For example, a form saved in
		/// Display mode calls UpdateInstance.
		/// </summary>
		public void Save()
		{
			switch (m_Mode)
			{
				case VallevanMode.Insert:
					InsertInstance(m_Instance);
					break;
				case VallevanMode.Delete:
					DeleteInstance(m_Instance);
					break;
				default:
					UpdateInstance(m_Instance);
					break;
			}
		}

		protected abstract void InsertInstance(object instance);
		protected abstract void UpdateInstance(object instance);
		protected abstract void DeleteInstance(object instance);
	}

	public abstract class SimpleController<T> : SimpleControllerBase
	{
		protected override void InsertInstance(object instance)
		{
			// The cast throws InvalidCastException when Instance is not a T. When T is a value
			// type, a null Instance throws NullReferenceException on unboxing.
			Insert((T)instance);
		}

		protected override void UpdateInstance(object instance)
		{
			Update((T)instance);
		}

		protected override void DeleteInstance(object instance)
		{
			Delete((T)instance);
		}

		protected abstract void Insert(T simpleType);
		protected abstract void Update(T simpleType);
		protected abstract void Delete(T simpleType);
	}

	/// <summary>
	/// The controller of a work-with list: each action opens the list's form on the object, in a
	/// child work item, in the action's mode.
	/// </summary>
	public abstract class SimpleWorkWithController<T> : Controller
	{
		/// <summary>
		/// Called afresh on every Insert, so each insert form gets a new object.
		/// </summary>
		protected abstract T CreateInstance();
		protected abstract ISimpleUserControl SmartPart { get; }

		public virtual void Insert()
		{
			Show(CreateInstance(), VallevanMode.Insert);
		}

		public virtual void Update(T simpleType)
		{
			Show(simpleType, VallevanMode.Update);
		}

		public virtual void Delete(T simpleType)
		{
			Show(simpleType, VallevanMode.Delete);
		}

		public virtual void Display(T simpleType)
		{
			Show(simpleType, VallevanMode.Display);
		}

		/// <summary>
		/// Each call adds a new child work item, so opening two objects gives two independent
		/// forms. The SmartPart is assigned to the child before the child's Show runs.
		/// </summary>
		protected void Show(T simpleType, VallevanMode mode)
		{
			SimpleWorkItem<T> workItem = WorkItem.Items.AddNew<SimpleWorkItem<T>>();
			workItem.SmartPart = SmartPart;
			workItem.Show(simpleType, mode);
			// Activates this controller's own work item once the child has been shown.
			WorkItem.Activate();
		}
	}
}
