namespace Jalnora.Common.Properties
{
    #region [Delegates]
    /// <summary>
    /// Delegate: PropertySpecEventHandler
    /// </summary>
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

    /// <summary>
    /// Delegate: AboutPropertyValueChangeHandler
    /// </summary>
    public delegate void AboutPropertyValueChangeHandler(object sender, AboutPropertyValueChangeArgs args);

    /// <summary>
    /// Delegate: PropertyValueChangedHandler
    /// </summary>
    public delegate void PropertyValueChangedHandler(object sender, PropertyValueChangedArgs e);

    /// <summary>
    /// Delegate: PropertyCauseDependantValidation
    /// </summary>
    public delegate void PropertyCauseDependantValidation(object sender, PropertyValueChangedArgs e);

    /// <summary>
    /// Delegate: PropertyValidateHandler
    /// </summary>
    public delegate bool PropertyValidateHandler(object sender, PropertySpecEventArgs e);
    #endregion
}
