using System;
using System.Windows.Forms;
using Vallevan.AddIns.Definition;

namespace Vallevan.Dialogs
{
	/// <summary>
	/// Summary description for Property.
	/// </summary>
	public class UIProperty
	{
		/// <summary>
		/// Changes stay in the copied fields until Commit writes them back, so a cancelled dialog
		/// leaves the wrapped property untouched.
		/// </summary>
		Property _Property;
		
		string _Name;
		string _FriendlyName;
		string _Category;
		Type _Type;
		object _DefaultValue;
		
		
		public UIProperty(Property prop)
		{
			_Property = prop;
			_Name = _Property.Name;
			_FriendlyName = _Property.FriendlyName;
			// The stored type is a string, so Type.GetType resolves it by name and gives null when
			// no loaded type matches.
			_Type = Type.GetType(_Property.Type);
			_Category = _Property.Category;
			_DefaultValue = _Property.DefaultValue;
		}

		public string Name
		{
			set {_Name = value;}
			get {return _Name;}
		}

		public string FriendlyName
		{
			set {_FriendlyName = value;}
			get {return _FriendlyName;}
		}

		public string Category
		{
			set {_Category = value;}
			get {return _Category;}
		}

		public Type Type
		{
			set {_Type = value;}
			get {return _Type;}
		}

		public object DefaultValue
		{
			set {_DefaultValue = value;}
			get {return _DefaultValue;}
		}

		public void Commit()
		{
			this._Property.Name = _Name;
			this._Property.FriendlyName = _FriendlyName;
			// Commit needs a non-null DefaultValue, since it is written back as a string via
			// ToString; a null Type keeps the stored type name.
			if (_Type != null)
				this._Property.Type = _Type.ToString();
			this._Property.Category = _Category;
			this._Property.DefaultValue = _DefaultValue.ToString();
		}
	}
}
