/*
 * Wraps a task and exposes the names of its operations as an Array, which Role and Application
 * resolve.
 */
using System;
using Microsoft.Interop.Security.AzRoles;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
	public class Task
	{
		public Task(IAzTask task)
		{
			m_Task = task;
		}

		public Array Operations
		{
			get
			{
				return m_Task.Operations as Array;
			}
		}


		private IAzTask m_Task;
	}
}
