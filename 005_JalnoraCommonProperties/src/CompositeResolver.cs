/*
 * Combines many property resolvers behind one object that answers each resolver question for a
 * single property. SetResolvers fills one list per resolver kind in a fixed order: first from
 * CustomResolverAttribute entries on the definition, then from the factory's custom resolvers,
 * then a parent default, then the factory's standard resolvers. That order sets precedence.
 * Default and read-only queries take the first positive answer, while valid, visible and
 * applicable queries need every member to agree. Dependencies are gathered from the valid
 * resolvers at the end of each SetResolvers call.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalnora.Common.Properties
{
	public class CompositeResolver : IDefaultResolver, IReadOnlyResolver, IValidResolver, IVisibleResolver,
		IApplyResolver, IValuesResolver
	{
        /// <summary>
        /// Chosen by object class on the first SetResolvers call unless SetResolverFactory ran
        /// earlier; while it is null, only attribute and parent resolvers are added.
        /// </summary>
        private IResolverFactory m_resolverFactory;

        /// <summary>
        /// One list per resolver kind, each queried in insertion order; the Add overloads drop
        /// null, so null results from the factory getters never enter a list.
        /// </summary>
        private List<IDefaultResolver> m_defaultResolvers = new List<IDefaultResolver>();
		private List<IReadOnlyResolver> m_readonlyResolvers = new List<IReadOnlyResolver>();
		private List<IValidResolver> m_validResolvers = new List<IValidResolver>();
		private List<IApplyResolver> m_applyResolvers = new List<IApplyResolver>();
		private List<IVisibleResolver> m_visibleResolvers = new List<IVisibleResolver>();
		private List<IValuesResolver> m_valuesResolvers = new List<IValuesResolver>();
		/// <summary>
		/// Names of properties this property depends on; AddDependency keeps it free of duplicates.
		/// </summary>
		private List<string> m_dependencies = new List<string>();

		public CompositeResolver()
		{
		}

		/// <summary>
		/// Overload resolution picks the list by the argument's static type, so an object
		/// implementing several resolver interfaces joins only the list for the type it was passed
		/// as.
		/// </summary>
		public void Add(IDefaultResolver value)
		{
			if(value != null)
				m_defaultResolvers.Add(value);
		}

		public void Add(IReadOnlyResolver value)
		{
			if(value != null)
				m_readonlyResolvers.Add(value);
		}

		public void Add(IValidResolver value)
		{
			if(value != null)
				m_validResolvers.Add(value);
		}

		public void Add(IApplyResolver value)
		{
			if(value != null)
				m_applyResolvers.Add(value);
		}

		public void Add(IValuesResolver value)
		{
			if(value != null)
				m_valuesResolvers.Add(value);
		}

		public void Add(IVisibleResolver value)
		{
			if(value != null)
				m_visibleResolvers.Add(value);
		}

        /// <summary>
        /// List.Remove drops only the first matching entry; an absent resolver or null does
        /// nothing, since no list ever holds null.
        /// </summary>
        public void Remove(IDefaultResolver value)
        {
            if(m_defaultResolvers.Contains(value))
                m_defaultResolvers.Remove(value);
        }

        public void Remove(IReadOnlyResolver value)
        {
            if(m_readonlyResolvers.Contains(value))
                m_readonlyResolvers.Remove(value);
        }

        public void Remove(IValidResolver value)
        {
            if(m_validResolvers.Contains(value))
                m_validResolvers.Remove(value);
        }

        public void Remove(IApplyResolver value)
        {
            if(m_applyResolvers.Contains(value))
                m_applyResolvers.Remove(value);
        }

        public void Remove(IValuesResolver value)
        {
            if(m_valuesResolvers.Contains(value))
                m_valuesResolvers.Remove(value);
        }

        public void Remove(IVisibleResolver value)
        {
            if(m_visibleResolvers.Contains(value))
                m_visibleResolvers.Remove(value);
        }

		/// <summary>
		/// Because default and read-only queries stop at the first positive answer, entries added
		/// earlier win. Attribute resolvers outrank the factory's custom resolvers, which outrank
		/// the parent default, which outranks the factory's standard resolvers. Calling this again
		/// appends further entries and does not replace the existing ones.
		/// </summary>
		public void SetResolvers(string objectClass, PropDefinition value, IParentResolver parentResolver)
		{
            // A factory set beforehand is kept; otherwise one is looked up from objectClass.
            if (m_resolverFactory == null)
                SetResolverFactory(objectClass);
			if(value.Attributes != null)
			{
				foreach(Attribute attribute in value.Attributes)
				{
					// This is an exact type comparison, so attributes derived from
					// CustomResolverAttribute are not treated as resolver declarations.
					if(attribute.GetType() == typeof(CustomResolverAttribute))
					{
						CustomResolverAttribute customAttribute = (CustomResolverAttribute)attribute;
						// The class is loaded by name and assembly and built with its
						// parameterless constructor. The casts below throw InvalidCastException if
						// the instance does not implement the declared ResolverType.
						Object operationObject = Activator.CreateInstance(TypeLoader.GetType(customAttribute.ClassName, customAttribute.AssemblyName));

						if(customAttribute.ResolverType == typeof(IDefaultResolver))
						{
							this.Add((IDefaultResolver)operationObject);
						}
						else if(customAttribute.ResolverType == typeof(IValidResolver))
						{
							this.Add((IValidResolver)operationObject);
						}
						else if(customAttribute.ResolverType == typeof(IVisibleResolver))
						{
							this.Add((IVisibleResolver)operationObject);
						}
						else if(customAttribute.ResolverType == typeof(IReadOnlyResolver))
						{
							this.Add((IReadOnlyResolver)operationObject);
						}
						else if(customAttribute.ResolverType == typeof(IValuesResolver))
						{
							this.Add((IValuesResolver)operationObject);
						}
					}
				}
			}

            if (m_resolverFactory != null)
            {
                this.Add(m_resolverFactory.GetCustomDefaultResolver(value.Name));
                this.Add(m_resolverFactory.GetCustomVisibleResolver(value.Name));
                this.Add(m_resolverFactory.GetCustomReadOnlyResolver(value.Name));
                this.Add(m_resolverFactory.GetCustomValidResolver(value.Name));
                this.Add(m_resolverFactory.GetCustomApplyResolver(value.Name));
                this.Add(m_resolverFactory.GetCustomValuesResolver(value.Name));
            }

			
			// A factory custom default still takes precedence over the parent's value, because it
			// was added first.
			if(parentResolver != null)
				this.Add(new ParentDefaultResolver(parentResolver, value.Name));

            
            if (m_resolverFactory != null)
            {
                this.Add(m_resolverFactory.GetDefaultResolver(value.Name));
                this.Add(m_resolverFactory.GetVisibleResolver(value.Name));
                this.Add(m_resolverFactory.GetReadOnlyResolver(value.Name));
                this.Add(m_resolverFactory.GetValidResolver(value.Name));
                this.Add(m_resolverFactory.GetApplyResolver(value.Name));
                this.Add(m_resolverFactory.GetValuesResolver(value.Name));
            }

			// Runs after every valid resolver is in place, so all of their dependencies are
			// included.
			LoadDependencies();
		}

        public void SetResolverFactory(string objectClass)
        {
            m_resolverFactory = PropObjResolverFactory.GetResolver(objectClass);
        }

		public void AddDependency(string propName)
		{
			if(!m_dependencies.Contains(propName))
				m_dependencies.Add(propName);
		}

        public void RemoveDependency(string propName)
        {
            if (m_dependencies.Contains(propName))
                m_dependencies.Remove(propName);
        }

		/// <summary>
		/// Each name goes through the single-name overload, so names repeated in the array or
		/// already recorded are skipped.
		/// </summary>
		public void AddDependency(string[] propName)
		{
			foreach(string prop in propName)
				AddDependency(prop);					
		}

		#region IDefaultResolver Members
		/// <summary>
		/// Returns the value of the first resolver that reports true. With an empty list, or when
		/// none succeeds, value is null and the result is false, which leaves the fallback to the
		/// caller.
		/// </summary>
		public bool GetDefaultValue(IPropertyBag properties, out object value)
		{			
			foreach(IDefaultResolver resolver in m_defaultResolvers)
				if(resolver.GetDefaultValue(properties, out value))
					return true;
			value = null;
			return false;
		}
		#endregion

		#region IReadOnlyResolver Members
		/// <summary>
		/// One read-only resolver is enough to make the property read-only; an empty list means
		/// writable.
		/// </summary>
		public bool IsReadOnly(IPropertyBag properties)
		{
			foreach(IReadOnlyResolver resolver in m_readonlyResolvers)
				if(resolver.IsReadOnly(properties))
					return true;
			return false;
		}
		#endregion

		#region IValidResolver Members
		/// <summary>
		/// Every valid resolver must accept the value; an empty list accepts anything.
		/// </summary>
		public bool IsValid(IPropertyBag propertyBag, object value)
		{			
			foreach(IValidResolver resolver in m_validResolvers)
				if(!resolver.IsValid(propertyBag, value))
					return false;
			return true;
		}
		#endregion

		#region IVisibleResolver Members
		/// <summary>
		/// Visible only when no resolver hides it; an empty list means visible.
		/// </summary>
		public bool IsVisible(IPropertyBag properties)
		{
			foreach(IVisibleResolver resolver in m_visibleResolvers)
				if(!resolver.IsVisible(properties))
					return false;
			return true;
		}
		#endregion

		#region IApplyResolver Members
		/// <summary>
		/// Uses the same all-must-agree rule as IsVisible; an empty list means applicable.
		/// </summary>
		public bool IsApplicable(IPropertyBag properties)
		{
			foreach(IApplyResolver resolver in m_applyResolvers)
				if(!resolver.IsApplicable(properties))
					return false;
			return true;
		}
		#endregion

		#region IValidResolver Members

		/// <summary>
		/// Returns a fresh array, so callers cannot change the stored list through it.
		/// </summary>
		public string[] GetDependencies()
		{
			return m_dependencies.ToArray();
		}

		#endregion

		#region IValuesResolver Members

		/// <summary>
		/// Concatenates the items of every values resolver in list order and keeps only those whose
		/// Value passes IsValid. For example, if one resolver offers 1, 2 and 3 and a valid
		/// resolver rejects 2, the result holds the items for 1 and 3. Duplicates across resolvers
		/// are kept.
		/// </summary>
		public IEnumerable<ValuesItem> GetValues(IPropertyBag properties)
		{
			ArrayList coll = new ArrayList();
			foreach(IValuesResolver resolver in m_valuesResolvers)
			{
				foreach(ValuesItem valueItem in resolver.GetValues(properties))
				{
					if(IsValid(properties, valueItem.Value))
						coll.Add(valueItem);
				}
			}
			// ToArray with the element type yields a ValuesItem[], which implements
			// IEnumerable<ValuesItem>.
			return (IEnumerable<ValuesItem>)coll.ToArray(typeof(ValuesItem));
		}

        /// <summary>
        /// The first non-null value in list order wins; the result is null when no resolver knows
        /// the name.
        /// </summary>
        public object  GetValueFromName(string name)
        {
            foreach (IValuesResolver resolver in m_valuesResolvers)
            {
                object value = resolver.GetValueFromName(name);
                if (value != null)
                    return value;
            }
            return null;
        }

        /// <summary>
        /// A resolver's name is used only if that same resolver maps it back to a non-null value;
        /// otherwise the next resolver is tried, and (Unknown) is returned when none succeeds.
        /// </summary>
        public string GetNameFromValue(object value)
        {
            foreach (IValuesResolver resolver in m_valuesResolvers)
            {
                string name = resolver.GetNameFromValue(value);
                if (resolver.GetValueFromName(name) != null)
                    return name;
            }
            return "(Unknown)";
        }
		
		#endregion

		
        private void LoadDependencies()
		{
			foreach(IValidResolver resolver in m_validResolvers)
				this.AddDependency(resolver.GetDependencies());
		}
		

	}
}
