// Stand-in for the Authorization Manager COM interop (Microsoft.Interop.Security.AzRoles): the store,
// kept in the XML file that an "msxml://<path>" location names. Only the members the AzMan
// permission provider calls. The file holds, by name:
//   <AzAdminManager>
//     <AzApplication Name="...">
//       <AzOperation Name="..." Description="..." OperationID="1" />
//       <AzTask Name="..."><OperationLink>operation</OperationLink></AzTask>
//       <AzRole Name="..."><TaskLink>task</TaskLink><OperationLink>operation</OperationLink><Member>user</Member></AzRole>
//     </AzApplication>
//   </AzAdminManager>
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Microsoft.Interop.Security.AzRoles
{
	public class AzAuthorizationStoreClass
	{
		private const string MsxmlPrefix = "msxml://";
		internal const int ERROR_FILE_NOT_FOUND = unchecked((int)0x80070002);
		internal const int E_INVALIDARG = unchecked((int)0x80070057);
		internal const int ERROR_ALREADY_EXISTS = unchecked((int)0x800700B7);
		internal const int ERROR_NOT_FOUND = unchecked((int)0x80070490);

		private string m_Path;
		private XmlDocument m_Document;

		public void Initialize(int lFlags, string bstrPolicyURL, object varReserved)
		{
			if (bstrPolicyURL == null || !bstrPolicyURL.StartsWith(MsxmlPrefix, StringComparison.OrdinalIgnoreCase))
			{
				throw new COMException("Only msxml:// store locations are supported: " + bstrPolicyURL, E_INVALIDARG);
			}
			string path = bstrPolicyURL.Substring(MsxmlPrefix.Length);
			if (path.Length == 0 || !File.Exists(path))
			{
				throw new COMException("The store file " + path + " does not exist.", ERROR_FILE_NOT_FOUND);
			}
			m_Path = Path.GetFullPath(path);
			UpdateCache(null);
		}

		/// <summary>
		/// Reads the store file again, dropping what was not submitted.
		/// </summary>
		public void UpdateCache(object varReserved)
		{
			XmlDocument document = new XmlDocument();
			document.Load(m_Path);
			m_Document = document;
		}

		public void Submit(int lFlags, object varReserved)
		{
			m_Document.Save(m_Path);
		}

		public IAzApplication CreateApplication(string bstrApplicationName, object varReserved)
		{
			return new AzApplication(AzObject.Create(this, m_Document.DocumentElement, "AzApplication", bstrApplicationName));
		}

		public IAzApplication OpenApplication(string bstrApplicationName, object varReserved)
		{
			return new AzApplication(AzObject.Open(this, m_Document.DocumentElement, "AzApplication", bstrApplicationName));
		}

		/// <summary>
		/// The applications hold no state apart from the store's document, so there is nothing to
		/// release; an unknown name is refused.
		/// </summary>
		public void CloseApplication(string bstrApplicationName, int lFlag)
		{
			AzObject.Open(this, m_Document.DocumentElement, "AzApplication", bstrApplicationName);
		}
	}
}
