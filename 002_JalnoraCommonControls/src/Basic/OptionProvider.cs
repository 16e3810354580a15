/*
 * Holds a set of items and turns each into a display string, either through a named property read
 * by PropertyAccessor or through ToString when the name is empty. It then finds the strings that
 * start with a given upper-case prefix. Derived classes can refill the protected items in
 * LoadItemsFor, which the autocomplete box calls before every lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalnora.Common.Properties;

namespace Jalnora.Common.Controls.Basic
{
    public class OptionProvider<T>
    {
        private string propertyName;
        protected IEnumerable<T> items;
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        public OptionProvider(string propertyIdentifier)
        {
            propertyName = propertyIdentifier;
        }

        public OptionProvider(string propertyIdentifier, IEnumerable<T> items)
        {
            propertyName = propertyIdentifier;
            this.items = items;
        }

        public string GetString(T val)
        {
            if (propertyName.Length > 0)
            {
                string s = PropertyAccessor.GetPropertyValue(val, propertyName);
                return s;
            }
            return val.ToString();
        }

        public IEnumerable<T> Items { get { return items; } }

        /// <summary>
        /// Returns false with a null result when no items are set, and false with an empty array
        /// when nothing matches; the caller must pass name already upper-cased.
        /// </summary>
        public bool GetItems(string name, out string []result)
        {
            List<string> resultSet = new List<string>();
            result = null;
            if (items == null) return false;                        
            foreach (T val in items)
            {
                string s = GetString(val);
                if (s.ToUpper().IndexOf(name) == 0)
                {
                    resultSet.Add(s);
                }
            }
            result = resultSet.ToArray();
            return (result.Length > 0);
        }

        public virtual void LoadItemsFor(string context)
        {            
        }
    }
}
