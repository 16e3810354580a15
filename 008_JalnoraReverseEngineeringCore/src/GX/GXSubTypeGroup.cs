/*
 * A subtype group object that names an associated DB table. It starts with an empty table name and
 * an empty attribute list. Among the type checks it answers true only to IsSubTypeGroup, and its
 * prefix is always "SG". GetAttribute finds an entry by Name, and IsSupertype checks whether any
 * entry points at a given supertype.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXSubTypeGroup : GXObject
	{
		private string associatedDBTableName;
		private GXSubTypeAttributeCollection attributes;

		public GXSubTypeGroup ()
		{
			this.associatedDBTableName = "";
			this.attributes = new GXSubTypeAttributeCollection();
		}

		public string AssociatedDBTableName
		{
			get 
			{
				return this.associatedDBTableName;
			}
			set 
			{
				this.associatedDBTableName = value;
			}
		}	

		public GXSubTypeAttributeCollection Attributes
		{
			get 
			{
				return this.attributes;
			}
			set 
			{
				this.attributes = value;
			}
		}

		/// <summary>
		/// Uses case-sensitive equality, unlike GXObjectWAttributes.GetAttribute, and returns the
		/// first match or null.
		/// </summary>
		public GXSubTypeAttribute GetAttribute(string attName)
		{
			foreach (GXSubTypeAttribute att in attributes) 
			{
				if (att.Name.Equals(attName))
				{
					return att;
				}
			}
			return null;
		}

		/// <summary>
		/// Compares SuperType, not Name. For example, an entry with Name "X" and SuperType "Y"
		/// gives true for "Y" and false for "X".
		/// </summary>
		public bool IsSupertype(string attName)
		{
			foreach (GXSubTypeAttribute att in attributes) 
			{
				if (att.SuperType.Equals(attName))
				{
					return true;
				}
			}
			return false;
		}
		
		public override bool IsTransaction()
		{
			return false;
		}
		
		public override bool IsDataView()
		{
			return false;
		}
		
		public override bool IsTable()
		{
			return false;
		}
		
		public override bool IsSubTypeGroup()
		{
			return true;
		}

		public override bool IsReport()
		{
			return false;
		}
		
		public override string ObjPreffix
		{
			get 
			{
				return "SG";
			}
			set 
			{}
		}
	}
}
