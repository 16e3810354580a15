/*
 * Declares the resolver contracts that answer per-property questions against an IPropertyBag:
 * default value, read-only, validity, visibility, applicability, value lists, standard values and
 * parent. Most of them also expose GetDependencies, which returns a string array. IResolverFactory
 * hands out one resolver of each kind for a property name.
 */
namespace Jalnora.Common.Properties
{
	#region [IResolverFactory]
    public interface IResolverFactory
	{
        IDefaultResolver GetDefaultResolver(string propName);
		IReadOnlyResolver GetReadOnlyResolver(string propName);
		IValidResolver GetValidResolver(string propName);
		IVisibleResolver GetVisibleResolver(string propName);
		IApplyResolver GetApplyResolver(string propName);
		IValuesResolver GetValuesResolver(string propName);

        /// <summary>
        /// Custom variants mirror the six standard getters one for one, with the same resolver
        /// types.
        /// </summary>
        IDefaultResolver GetCustomDefaultResolver(string propName);
        IReadOnlyResolver GetCustomReadOnlyResolver(string propName);
        IValidResolver GetCustomValidResolver(string propName);
        IVisibleResolver GetCustomVisibleResolver(string propName);
        IApplyResolver GetCustomApplyResolver(string propName);
        IValuesResolver GetCustomValuesResolver(string propName);

    }
    #endregion

    #region [IStandardValuesResolver]
    public interface IStandardValuesResolver
	{
		StandardValuesStore GetStandardValues(IPropertyBag properties);
        string[] GetDependencies();
	}
    #endregion

   #region [IVisibleResolver]
	public interface IVisibleResolver
	{
		bool IsVisible(IPropertyBag properties);
        string[] GetDependencies();
	}
	#endregion

    #region [IReadOnlyResolver]
	public interface IReadOnlyResolver
	{
		bool IsReadOnly(IPropertyBag properties);
        string[] GetDependencies();
	}
	#endregion

    #region [IApplyResolver]
	public interface IApplyResolver
	{
		bool IsApplicable(IPropertyBag properties);
		string[] GetDependencies();
	}
	#endregion

    #region IValuesResolver
	/// <summary>
	/// Besides listing values for a bag, this resolver maps in both directions between a display
	/// name and its value.
	/// </summary>
	public interface IValuesResolver
	{
		/// <summary>
		/// Each ValuesItem pairs a value with its name.
		/// </summary>
		System.Collections.Generic.IEnumerable<ValuesItem> GetValues(IPropertyBag properties);
		object GetValueFromName(string name);
		string GetNameFromValue(object value);
	}
    #endregion

    #region [IValidResolver]
	public interface IValidResolver
	{
		/// <summary>
		/// The candidate value is passed apart from the bag, so it can be checked before it is
		/// stored.
		/// </summary>
		bool IsValid(IPropertyBag propertyBag, object value);
		string[] GetDependencies();
	}
	#endregion

	#region [IDefaultResolver]
    public interface IDefaultResolver
	{
		/// <summary>
		/// The default comes back through the out parameter alongside the bool result.
		/// </summary>
		bool GetDefaultValue(IPropertyBag properties, out object value);
		string[] GetDependencies();
	}
    #endregion

    #region [IParentResolver]
	/// <summary>
	/// The only contract here without GetDependencies; it returns an untyped parent object.
	/// </summary>
	public interface IParentResolver
	{
		object GetParent(IPropertyBag properties);
	}
    #endregion
}
