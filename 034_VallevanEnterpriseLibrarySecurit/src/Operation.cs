/*
 * Read-only wrapper over one operation object; each property reads the underlying object on every
 * access.
 */
using Microsoft.Interop.Security.AzRoles;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
	public class Operation
	{
		public Operation(IAzOperation operation)
		{
			m_Operation= operation;
		}

		public int Id
		{
			get
			{
				return m_Operation.OperationID;
			}
		}

		public string Description
		{
			get
			{
				return m_Operation.Description;
			}
		}

		public string Name
		{
			get
			{
				return m_Operation.Name;
			}
		}
		private IAzOperation m_Operation;
	}
}
