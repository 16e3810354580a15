/*
 * Declares the settings an add-in exposes, mostly read-only, plus enumerations of menu object
 * kinds and data adapter factory kinds.
 */
using System.Windows.Forms;

namespace Vallevan.AddIns.Helper
{
    public interface IAddInsSettings
    {
        bool ShowAdvancedFormButton { get; }
        string FormText { get; }
        /// <summary>
        /// This is the only member with a setter, so callers can swap the settings object.
        /// </summary>
        object SettingObject { get;set;}
        bool UseCustomAdvancedFormDialog{get;}
        Form CustomAdvancedFormDialog { get; }

    }

    public enum MenuObjectType
    {
        BusinessComponent,
        DataProvider
    }

    public enum DataAdapterFactory
    {
        SimpleDataAdapterFactory,
        RemotingDataAdapterFactory,
        WSEDataAdapterFactory,
        WCFDataAdapterFactory    
    }  
}
