/*
 * Holds the data shared by knowledge-base objects: model, class, id, name, description, update and
 * specification times, and an optional dictionary of named properties. IsEqual compares identity
 * by id and class only.
 */
using System;
using System.Collections.Generic;
using Jalnora.Engine.Core.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Objects
{
    public class GxObject : IGxObject 
    {
        protected GxModel m_Model;
        protected GXClass m_GxClass;
        protected int m_Id;
        protected string m_Name;
		
		private DateTime modified;
		public DateTime UpdateTime
		{
			get { return modified; }
			set { modified = value; }
		}

		private DateTime specified;		
		public DateTime SpecifyTime
		{
			get { return specified; }
			set { specified = value; }
		}
		public bool ShouldGenerate
		{
			get 
			{	
				// True only when the update time is later than the specification time. For
				// example, an update at 10:05 after a specification at 10:00 gives true, and equal
				// times give false.
				return (UpdateTime > SpecifyTime); 
			}		
		}
        
		/// <summary>
		/// Created on the first AddProperty call, and stays null for objects that never get a
		/// property.
		/// </summary>
		protected Dictionary<string, GxObjectProperty> properties;
		
		public void AddProperty(GxObjectProperty property)
        {
            if (properties == null)
            {
                properties = new Dictionary<string, GxObjectProperty>();
            }
            // Dictionary.Add throws ArgumentException when a property with the same name is
            // already present.
            properties.Add(property.Name, property);
        }
        public GxObjectProperty GetProperty(string name)
            {
            if (properties == null)
            {
                return null;
            }
            GxObjectProperty property;
            // When the name is missing, TryGetValue leaves property null, so the result is null,
            // just as when no properties exist.
            properties.TryGetValue(name, out property);
            return property;
        }
        protected string m_Description;

        internal GxObject(GxModel model, int id, string name, GXClass gxClass)
        {
            m_Model = model;
            m_Id = id;
            m_Name = name;
            m_GxClass = gxClass;
        }

        internal GxModel Model
        {
            get { return m_Model; }    
        }

        internal KnowledgeBase KB
        {
            // Reached through the model, so the knowledge base is the one that owns m_Model.
            get { return m_Model.KB; }
        }
			
        public GXClass GxClass
        {
            get { return m_GxClass; }
        }

        public string GetOutputFolder()
        {
            return "";
        }
        
		public int Id
		{ 
			get { return m_Id; }
            set { m_Id = value; }
		}

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public bool IsEqual(GxObject other)
        {
            // Name, description and model are ignored. A table and an attribute that both have id
            // 5 are not equal, because their classes differ.
            return Id == other.Id && GxClass == other.GxClass;
        }
    }
}
