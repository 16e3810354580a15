/*
 * Describes a named column type: data type, length, decimals and flags, defaulting to a
 * 10-character String. It maps that type to a runtime type and to integer, floating or date
 * families. CopyFromAttribute fills a domain from an AttributeItem; Metadata.LoadLevel uses it the
 * first time it meets a domain name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using Jalnora.Helper;

namespace Vallevan.Metadata
{
	[Serializable]
	public class Domain
	{
		private string	name;
		private VallevanType	type;
		private int		length;
		private int		decimals;
		private string	description;
		private bool	autoNumber;
		private bool	isEnumeration;
		private string	enumerationType;
		private bool	rightTrim;
		private bool	treatEmptyAsNull;
		
		/// <summary>
		/// Name and EnumerationType stay null until set; everything else gets an explicit default
		/// here.
		/// </summary>
		public Domain()
		{
			this.type = VallevanType.String;
			this.length = 10;
			this.decimals = 0;
			this.description = "";
			this.autoNumber = false;
			this.isEnumeration = false;
			this.rightTrim = false;
			this.treatEmptyAsNull = false;
		}
		
		public Domain(string name):this()
		{
			this.name = name;
		}
		
		/// <summary>
		/// Copies every type setting except the name and sets Description to empty instead of
		/// taking the attribute's description.
		/// </summary>
		public void CopyFromAttribute(AttributeItem att)
		{
			this.autoNumber = att.AutoNumber;
			this.decimals = att.Decimals;
			this.description = "";
			this.enumerationType = att.EnumerationType;
			this.isEnumeration = att.IsEnumeration;
			this.length = att.Length;
			this.rightTrim = att.RightTrim;
			this.treatEmptyAsNull = att.TreatEmptyAsNull;
			this.type = att.DataType;
		}
		
		public string Name
		{
			get{ return name;}
			set{ name = value;}
		}
		public int Length
		{
			get{ return length;}
			set{ length = value;}
		}
		public int Decimals
		{
			get{ return decimals;}
			set{ decimals = value;}
		}
		public string Description
		{
			get{ return description;}
			set{ description = value;}
		}
		public VallevanType DataType
		{
			get{ return type;}
			set{ type = value;}
		}
		public bool AutoNumber
		{
			get{ return autoNumber;}
			set{ autoNumber = value;}
		}
		
		public bool IsEnumeration
		{
			get{ return isEnumeration;}
			set{ isEnumeration = value;}
		}
		
		public string EnumerationType
		{
			get{ return enumerationType;}
			set{ enumerationType = value;}
		}
		
		public bool RightTrim
		{
			get{ return rightTrim;}
			set{ rightTrim = value;}
		}
		
		public bool TreatEmptyAsNull
		{
			get{ return treatEmptyAsNull;}
			set{ treatEmptyAsNull = value;}
		}
		
		/// <summary>
		/// Maps the domain type to the runtime type used to hold its values. Date and DateTime both
		/// map to System.DateTime. Any type not listed throws, so adding a VallevanType member
		/// requires a new case here.
		/// </summary>
		public Type ClrType
		{
			get
			{
				switch(this.type)
				{
					case(VallevanType.String):
					case(VallevanType.VarChar):
					case(VallevanType.Text):
						return typeof(string);
					case(VallevanType.Blob):
						return typeof(byte[]);
					case(VallevanType.Boolean):
						return typeof(bool);
					case(VallevanType.DateTime):
					case(VallevanType.Date):
						return typeof(System.DateTime);
					case(VallevanType.Decimal):
						return typeof(decimal);
					case(VallevanType.Double):
						return typeof(double);
					case(VallevanType.Int):
						return typeof(int);
					case(VallevanType.Short):
						return typeof(short);
					case(VallevanType.Long):
						return typeof(long);
					case(VallevanType.Guid):
						return typeof(System.Guid);
					default:
						throw new System.Exception("invalid type " + type);
				}
			}
		}

		/// <summary>
		/// Only Short, Int and Long count, so a Decimal with zero decimals is not an integer.
		/// </summary>
		public bool IsInteger
		{
			get
			{
				if(this.DataType == VallevanType.Short ||
					this.DataType == VallevanType.Int ||
					this.DataType == VallevanType.Long)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Covers only Decimal and Double; the integer types return false here even though they are
		/// numbers.
		/// </summary>
		public bool IsNumeric
		{
			get
			{
				if(this.DataType == VallevanType.Decimal ||
					this.DataType == VallevanType.Double)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool IsDate
		{
			get
			{
				if(this.DataType == VallevanType.Date ||
					this.DataType == VallevanType.DateTime)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
	}
}
