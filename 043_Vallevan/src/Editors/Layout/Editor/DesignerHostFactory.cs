/*
 * Creates Windows Forms controls through an IDesignerHost, so each control becomes a component of
 * that host's design surface. A non-empty name is passed to the host, and a null or empty name
 * goes to the unnamed overload.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Vallevan.Editors.Layout.Editor
{
    public class DesignerHostFactory : IControlFactory
    {
        IDesignerHost host;

        public DesignerHostFactory(IDesignerHost host)
        {
            this.host = host;
        }

        #region IControlFactory Members

        public T CreateComponent<T>(string name) where T : Control
        {
            // A null or empty string is never passed to the host as a name. Such calls fall
            // through to the overload without a name.
            if (name != null && name.Length > 0)
            {
                // The host returns an IComponent, which is cast back to the requested control
                // type.
                return (T)host.CreateComponent(typeof(T), name);
            }
            else
            {
                return CreateComponent<T>();
            }
        }

        public T CreateComponent<T>() where T : Control
        {
            return (T)host.CreateComponent(typeof(T));
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only the host reference is dropped. Components created earlier remain with the host.
            host = null;
        }

        #endregion
    }
}
