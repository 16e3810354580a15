/*
 * Builds the fixed choice lists that the designer binds to its combo boxes. Each item class pairs
 * a display description with an enum value, and its static DisplayProperty and ValuePropety
 * strings name those two properties. They are assigned to DisplayMember and ValueMember, so the
 * combo shows the text and returns the enum.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Vallevan.Addins.WCFGenerator.Designers
{
    class WCFDesignerHelper
    {

        /// <summary>
        /// A new list is built on each call, and the order of the adds is the order the entries
        /// appear in the combo.
        /// </summary>
        public static ArrayList ServerProjects()
        {
            ArrayList projects = new ArrayList();
            projects.Add(new WCFServerProjectItem("Console Application", WCFServerProject.ConsoleApplication));
            projects.Add(new WCFServerProjectItem("Internet Information Services", WCFServerProject.IISServer));
            projects.Add(new WCFServerProjectItem("Windows Service", WCFServerProject.WindowsService));

            return projects;
        }

        /// <summary>
        /// Offers two binding choices in the same description and enum form as ServerProjects.
        /// </summary>
        public static ArrayList Bindings()
        {
            ArrayList bindings = new ArrayList();
            bindings.Add(new WCFBindingItem("Basic Http", WCFBinding.basicHttpBinding));
            bindings.Add(new WCFBindingItem("Net Tcp", WCFBinding.netTcpBinding));
            
            return bindings;
        }
    }

    /// <summary>
    /// Read-only pair bound to cmbServerProject. SetProjectDependencies casts SelectedItem to this
    /// type to read ServerProject.
    /// </summary>
    public class WCFServerProjectItem
    {
        private string m_description;
        private WCFServerProject m_project;
        public WCFServerProjectItem(string description, WCFServerProject project)
        {
            m_description = description;
            m_project = project;
        }
        public string Description { get { return m_description; } }
        public WCFServerProject ServerProject { get { return m_project; } }

        /// <summary>
        /// These strings are resolved by name during data binding, so they must match the property
        /// names exactly. Renaming Description or ServerProject without updating them breaks the
        /// combo's display and value.
        /// </summary>
        public static string DisplayProperty = "Description";
        public static string ValuePropety = "ServerProject";
    }

    public class WCFBindingItem
    {
        private string m_description;
        private WCFBinding m_binding;
        public WCFBindingItem(string description, WCFBinding binding)
        {
            m_description = description;
            m_binding = binding;
        }
        public string Description { get { return m_description; } }
        public WCFBinding Binding { get { return m_binding; } }

        public static string DisplayProperty = "Description";
        public static string ValuePropety = "Binding";
    }

    /// <summary>
    /// Same description and value pattern for WCFSecurityMode values, with SecurityMode as the
    /// value property.
    /// </summary>
    public class WCFSecurityModeItem
    {
        private string m_description;
        private WCFSecurityMode m_securityMode;
        public WCFSecurityModeItem(string description, WCFSecurityMode securityMode)
        {
            m_description = description;
            m_securityMode = securityMode;
        }
        public string Description { get { return m_description; } }
        public WCFSecurityMode SecurityMode { get { return m_securityMode; } }

        public static string DisplayProperty = "Description";
        public static string ValuePropety = "SecurityMode";
    }

    /// <summary>
    /// Same pattern for WCFClientCredentialType values, with CredentialType as the value property.
    /// </summary>
    public class WCFCredentialTypeItem
    {
        private string m_description;
        private WCFClientCredentialType m_credentialType;
        public WCFCredentialTypeItem(string description, WCFClientCredentialType credentialType)
        {
            m_description = description;
            m_credentialType = credentialType;
        }
        public string Description { get { return m_description; } }
        public WCFClientCredentialType CredentialType { get { return m_credentialType; } }

        public static string DisplayProperty = "Description";
        public static string ValuePropety = "CredentialType";
    }
}
