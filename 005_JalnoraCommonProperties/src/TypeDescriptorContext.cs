/*
 * Minimal ITypeDescriptorContext that carries a property descriptor and the instance it applies
 * to, so TypeConverter calls can get a context outside a designer. It supplies no container or
 * services, and OnComponentChanged does nothing.
 */
using System;
using System.ComponentModel;

namespace Jalnora.Common.Properties
{
    #region [Class: TypeDescriptorContext]
    public class TypeDescriptorContext : ITypeDescriptorContext
    {
        private PropertyDescriptor m_descriptor;
        private object m_instance; 

        public TypeDescriptorContext(PropertyDescriptor descriptor, object instance)
        {
            this.m_descriptor = descriptor;
            this.m_instance = instance;
        }

        #region ITypeDescriptorContext Members

        public void OnComponentChanged()
        {
        }

        public IContainer Container
        {
            get { return null; }
        }

        /// <summary>
        /// Returns false, which under the interface reports that the component may not be changed.
        /// </summary>
        public bool OnComponentChanging()
        {
            return false;
        }

        public object Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// The setter lets a caller point an existing context at another descriptor.
        /// </summary>
        public PropertyDescriptor PropertyDescriptor
        {
            set
            {
                this.m_descriptor = value;
            }
            get
            {
                return this.m_descriptor;
            }
        }

        public object GetService(Type serviceType)
        {
            return null;
        }

        #endregion

    }
    #endregion
}
