/*
 * Declares two event delegate signatures, one taking PropertyValueChangedEventArgs and one taking
 * PropertyValueChangedArgs from Jalnora.Common.Properties.
 */
using Jalnora.Common.Properties;


namespace Jalnora.Common.Controls.Properties
{
    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
    public delegate void PropertyHasDependant(object sender, PropertyValueChangedArgs e);
}
