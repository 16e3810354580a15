/*
 * Carries the success flag of a finished reorganization to subscribers; the control creates it
 * with true or false when the work ends.
 */
namespace Vallevan.Security.Database.Reorganization
{
	using System;
	using Vallevan.EnterpriseLibrary.Reorganization;

	/// <summary>
	/// Holds only a nested delegate type whose signature matches the handler type the control
	/// declares.
	/// </summary>
	public class DatabaseReorganizationFinished
	{
		public delegate void DatabaseReorganizationFinishedEventHandler(DatabaseReorganizationFinishedEvent e);		
	}

	public class DatabaseReorganizationFinishedEvent : System.EventArgs
	{
		#region private members
		private bool	m_Succeeded;
		#endregion

		public DatabaseReorganizationFinishedEvent(bool succeeded)
		{
			this.m_Succeeded = succeeded;
		}
		

		#region public properties
		public bool Succeeded
		{
			get{ return this.m_Succeeded;}
		}
		#endregion
	}
}
