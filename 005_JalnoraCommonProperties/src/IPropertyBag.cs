/*
 * Contract for a named property store: read and write a value, test whether it is default, and
 * reset one property or all.
 */
namespace Jalnora.Common.Properties
{
    #region [IPropertyBag]
    public interface IPropertyBag
    {
        object GetPropertyValue(string propName);
        void SetPropertyValue(string propName, object value);
        bool IsPropertyDefault(string propName);
        void ResetProperty(string propName);
        void Reset();
    }
    #endregion
}
