using System.ComponentModel;

namespace Jalnora.ReverseEngineering.Config.Properties
{
	/// <summary>
	/// One named value of a UIBindableObject, with what a property grid or an edit control needs
	/// to show it. Changes of value, visibility and list of values reach the bound control.
	/// </summary>
	public class CustomProperty
	{
		private string name;
		private string displayName;
		private string description;
		private string category;
		private object value;
		private bool readOnly;
		private bool visible;
		private TypeConverter converter;
		private string passwordValue;
		private bool isPassword;
		private IPropertyControl propertyControl;
		private PropertyDescriptor descriptor;

		public CustomProperty(string name, string displayName, string description, string category, object value, bool readOnly, bool visible)
		{
			this.name = name;
			this.displayName = displayName;
			this.description = description;
			this.category = category;
			this.value = value;
			this.readOnly = readOnly;
			this.visible = visible;
			this.passwordValue = "";
		}

		public string Name
		{
			get { return name; }
		}

		public string DisplayName
		{
			get { return displayName; }
		}

		public string Description
		{
			get { return description; }
		}

		public string Category
		{
			get { return category; }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
		}

		public object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				if (propertyControl != null && !isPassword)
				{
					string text = value == null ? "" : value.ToString();
					if (!text.Equals(propertyControl.Text))
						propertyControl.Text = text;
				}
			}
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (propertyControl != null)
					propertyControl.Visible = value;
			}
		}

		/// <summary>
		/// A CustomStringConverter with values makes the property a choice among them.
		/// </summary>
		public TypeConverter Converter
		{
			get { return converter; }
			set
			{
				converter = value;
				if (propertyControl != null)
					FillControlItems();
			}
		}

		/// <summary>
		/// Clear text of a password property, whose Value may hold a masked text.
		/// </summary>
		public string PasswordValue
		{
			get { return passwordValue; }
			set
			{
				passwordValue = value;
				if (propertyControl != null && isPassword && !value.Equals(propertyControl.Text))
					propertyControl.Text = value;
			}
		}

		public bool IsPassword
		{
			get { return isPassword; }
			set { isPassword = value; }
		}

		/// <summary>
		/// Descriptor the property grid uses for this property; a CustomPropertyDescriptor when
		/// none is set.
		/// </summary>
		public PropertyDescriptor Descriptor
		{
			get
			{
				if (descriptor == null)
				{
					CustomProperty prop = this;
					descriptor = new CustomPropertyDescriptor(ref prop);
				}
				return descriptor;
			}
			set { descriptor = value; }
		}

		public IPropertyControl PropertyControl
		{
			get { return propertyControl; }
			set
			{
				propertyControl = value;
				RefreshControlProperties();
			}
		}

		/// <summary>
		/// Pushes caption, list of values, text and visibility into the bound control, if any.
		/// </summary>
		public void RefreshControlProperties()
		{
			if (propertyControl == null)
				return;
			propertyControl.LabelText = displayName;
			if (isPassword)
				propertyControl.PasswordChar = '*';
			FillControlItems();
			string text = isPassword ? passwordValue : (value == null ? "" : value.ToString());
			if (!text.Equals(propertyControl.Text))
				propertyControl.Text = text;
			propertyControl.Visible = visible;
		}

		private void FillControlItems()
		{
			CustomStringConverter values = converter as CustomStringConverter;
			if (values == null)
				return;
			propertyControl.ClearItems();
			foreach (string item in values.GetValuesArray())
				propertyControl.AddItem(item);
		}
	}
}
