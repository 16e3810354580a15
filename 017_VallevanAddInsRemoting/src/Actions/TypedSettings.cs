/*
 * Exposes designer settings and framework metadata as typed values. Each getter reads its value on
 * every call, either by casting the property table's entry for a string key or by deriving it from
 * the business framework. None of these values is cached, so later changes to the table or the
 * framework show up on the next read.
 */
#region Using Directives
using System;
using Jalnora.Helper;
using Vallevan.Metadata;

#endregion

namespace Vallevan.AddIns.Remoting.Actions
{
    public class TypedSettings
    {
        private Jalnora.Helper.PropertyTable m_PropertyTable;
        private Vallevan.Metadata.BusinessFramework m_BusinessFramework;

        public TypedSettings(Jalnora.Helper.PropertyTable propertyTable, Vallevan.Metadata.BusinessFramework businessFramework)
        {
            m_PropertyTable = propertyTable;
            m_BusinessFramework = businessFramework;
        }
        public string Channel
        {
            // The cast value's text is lowercased, so a member named Tcp is returned as "tcp".
            get { return ((Vallevan.AddIns.Remoting.Designers.Channel)m_PropertyTable["Channel"]).ToString().ToLower(); }
        }

        public string Formatter
        {
            get { return ((Vallevan.AddIns.Remoting.Designers.Formatter)m_PropertyTable["Formatter"]).ToString().ToLower(); }
        }

        public int ServerPort
        {
            // An unboxing cast needs the stored object to be exactly a boxed int; a boxed long,
            // for example, throws InvalidCastException.
            get { return (int)m_PropertyTable["ServerPort"]; }
        }

        public string ServerHost
        {
            get { return (string)m_PropertyTable["ServerHost"]; }
        }
        public string RemotingClientProject
        {
            get { return (string)m_PropertyTable["RemotingClientProject"]; }
        }

        public string ClientProject
        {
            get { return (string)m_PropertyTable["ClientProject"]; }
        }

        public string RemotingServerProject
        {
            get { return (string)m_PropertyTable["RemotingServerProject"]; }
        }

        public Vallevan.AddIns.Remoting.Designers.RemotingServerProject RemotingServerProjectType
        {
            get { return (Vallevan.AddIns.Remoting.Designers.RemotingServerProject)m_PropertyTable["RemotingServerProjectType"]; }
        }

        public string ClientNamespace
        {
            // The client namespace builds on NamespaceDataSets while the server's builds on
            // Namespace, so "X.Data" gives "X.Data.Remoting.Client".
            get { return m_BusinessFramework.NamespaceDataSets + ".Remoting.Client"; }
        }

        public string ServerNamespace
        {
            get { return m_BusinessFramework.Namespace + ".Remoting.Server"; }
        }

        public string ServerObjectPrefix
        {
            get { return "RemotingServer"; }
        }

        public string InterfacesAssemblyPath
        {
            get { return m_BusinessFramework.SecondFrameworkAssemblyPath; }
        }

        public string InterfacesAssembly
        {
            // Strips the directory and the extension, so "bin/Foo.Interfaces.dll" yields
            // "Foo.Interfaces".
            get { return Util.GetAssemblyName(m_BusinessFramework.SecondFrameworkAssemblyPath); }
        }

        public BusinessFramework BusinessFramework
        {
            get { return m_BusinessFramework; }
        }

        public bool UseDatasetSurrogate
        {
            // The stored object must be a boxed bool, or the cast throws.
            get { return (bool)m_PropertyTable["UseDatasetSurrogate"]; }
        }
    }
}
