// Stand-in for Visual Studio's data-designer host types (Microsoft.VisualStudio.Data): a plain
// stand-in with only the members the data-designer provider calls. Visual Studio sites the
// provider's objects on a data connection; here the host code sets Site itself.
using System;
using System.Collections;
using System.Data;

namespace Microsoft.VisualStudio.Data
{
	public enum DataConnectionState
	{
		Closed,
		Open,
		Broken
	}

	/// <summary>
	/// The provider's own connection object, as the designer hands it to provider code.
	/// </summary>
	public class DataConnectionSupport
	{
		private IDbConnection m_ProviderObject;

		public DataConnectionSupport(IDbConnection providerObject)
		{
			m_ProviderObject = providerObject;
		}

		public object ProviderObject
		{
			get { return m_ProviderObject; }
		}
	}

	public class DataConnection
	{
		private DataConnectionSupport m_ConnectionSupport;

		public DataConnection(IDbConnection providerObject)
		{
			m_ConnectionSupport = new DataConnectionSupport(providerObject);
		}

		public DataConnectionSupport ConnectionSupport
		{
			get { return m_ConnectionSupport; }
		}

		public DataConnectionState State
		{
			get { return ((IDbConnection)m_ConnectionSupport.ProviderObject).State == ConnectionState.Open ? DataConnectionState.Open : DataConnectionState.Closed; }
		}

		public void Open()
		{
			((IDbConnection)m_ConnectionSupport.ProviderObject).Open();
		}
	}

	/// <summary>
	/// Named properties of a data source; a property's value is asked of RetrieveValue when it is
	/// read.
	/// </summary>
	public class DataSourceInformation
	{
		private ArrayList m_Properties = new ArrayList();
		private DataConnection m_Site;

		public DataConnection Site
		{
			get { return m_Site; }
			set
			{
				m_Site = value;
				OnSiteChanged(EventArgs.Empty);
			}
		}

		protected DataConnection Connection
		{
			get { return m_Site; }
		}

		protected DataConnectionSupport ConnectionSupport
		{
			get { return m_Site.ConnectionSupport; }
		}

		protected void AddProperty(string propertyName)
		{
			m_Properties.Add(propertyName);
		}

		public virtual object this[string propertyName]
		{
			get { return Contains(propertyName) ? RetrieveValue(propertyName) : null; }
		}

		public virtual bool Contains(string propertyName)
		{
			return m_Properties.Contains(propertyName);
		}

		protected virtual void OnSiteChanged(EventArgs e)
		{
		}

		protected virtual object RetrieveValue(string propertyName)
		{
			return null;
		}
	}
}
