/*
 * Lets MetadataObject be used as an IPropertyBag by forwarding each bag call to the wrapped
 * object. Reads, resets and default checks go only to that object. A set also writes the value
 * into its ObjectMetadata.
 */
using Jalnora.Common.Properties;
using Vallevan.AddIns.Definition;

namespace Vallevan.ToolWindows
{
	public class ObjectForDesigner : IPropertyBag
	{
		MetadataObject designer;

		public ObjectForDesigner(MetadataObject designer)
		{
			this.designer = designer;
		}

  #region IPropertyBag Members


    public void Reset()
    {
      designer.Reset();

    }

    public object GetPropertyValue(string propName)
    {
      return designer.GetPropertyValue(propName);
    }

    public void ResetProperty(string propName)
    {
      designer.ResetProperty(propName);
    }

    public bool IsPropertyDefault(string propName)
    {
      return designer.IsPropertyDefault(propName);
    }

    public void SetPropertyValue(string propName, object value)
    {
      designer.SetPropertyValue(propName, value);
      // Mirrors the same name and value into ObjectMetadata after the designer has stored it, so
      // both hold the new value.
      designer.ObjectMetadata.SetProperty(propName, value, "", false);  
    }

  #endregion
  }
	

}
