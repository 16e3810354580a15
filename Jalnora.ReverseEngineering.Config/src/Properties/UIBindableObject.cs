namespace Jalnora.ReverseEngineering.Config.Properties
{
	/// <summary>
	/// Object shown and edited through a list of CustomProperty: in a property grid or in one
	/// control per property.
	/// </summary>
	public abstract class UIBindableObject
	{
		protected CustomPropertyCollection properties;

		public CustomPropertyCollection Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Builds the property list.
		/// </summary>
		public abstract void InitializeProperties();

		/// <summary>
		/// Copies the fields into the property values.
		/// </summary>
		public abstract void ObjectToProperties();

		/// <summary>
		/// Copies the property values into the fields.
		/// </summary>
		public abstract void PropertiesToObject();

		/// <summary>
		/// Shows or hides the properties that depend on the values of others.
		/// </summary>
		public abstract void RefreshProperties();

		/// <summary>
		/// Copies the text of each property's control into the property.
		/// </summary>
		public void ControlsToProperties()
		{
			foreach (CustomProperty prop in properties)
			{
				if (prop.PropertyControl != null)
				{
					string text = prop.PropertyControl.Text;
					if (prop.IsPassword)
						prop.PasswordValue = text;
					prop.Value = text;
				}
			}
		}

		/// <summary>
		/// Pushes each property's state into its control.
		/// </summary>
		public void RefreshPropertiesControls()
		{
			foreach (CustomProperty prop in properties)
			{
				prop.RefreshControlProperties();
			}
		}
	}
}
