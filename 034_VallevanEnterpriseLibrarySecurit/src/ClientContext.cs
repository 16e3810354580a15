/*
 * Wraps a client context built from a user's token and exposes the names of the roles that context
 * holds.
 */
using System;
using Microsoft.Interop.Security.AzRoles;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
	public class ClientContext
	{
		public ClientContext(IAzClientContext clientContext)
		{
			m_ClientContext = clientContext;
		}

		public Array Roles
		{
			get
			{
				return m_ClientContext.GetRoles("") as Array;
			}
		}

		private IAzClientContext m_ClientContext;
	}
}
