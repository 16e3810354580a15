/*
 * Creates WinForms controls of a requested type, with or without a given name.
 */
using System.Windows.Forms;

namespace Vallevan.Editors.Layout.Editor
{
    public interface IControlFactory
    {
        T CreateComponent<T>(string name) where T : Control;

        T CreateComponent<T>() where T : Control;
    }
}
