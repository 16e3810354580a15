/*
 * Wraps a role and resolves its operations through the owning Application, which opens its tasks
 * and operations by name.
 */
using System;
using Microsoft.Interop.Security.AzRoles;
using System.Collections;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
	public class Role
	{

		public Role(Application application, IAzRole role)
		{
			m_Role = role;
			m_Application = application;
		}

		/// <summary>
		/// Gathers operations from each task assigned to the role first, then adds the operations
		/// assigned to the role directly. An operation reachable both ways appears twice. Each name
		/// is opened again through GetOperation, which opens it by name.
		/// </summary>
		public Operation[] Operations
		{
			get
			{
                ArrayList ops = new ArrayList();
				Array tasks = m_Role.Tasks as Array;
				for(int i = 0; i < tasks.Length; i++)
				{
					Task task = m_Application.GetTask(tasks.GetValue(i).ToString());
					Array operations = task.Operations;
					for(int j = 0; j < operations.Length; j++)
					{
						ops.Add(m_Application.GetOperation(operations.GetValue(j).ToString()));
					}

				}
				Array operations2 = m_Role.Operations as Array;
				for(int i = 0; i < operations2.Length; i++)
				{
					ops.Add(m_Application.GetOperation(operations2.GetValue(i).ToString()));
				}
				return ops.ToArray(typeof(Operation) ) as Operation[];
			}
		}

		private IAzRole m_Role;

		private Application m_Application;

	}
}
