/*
 * Seeds the security database with an application record and an administrator account. Each method
 * builds typed DataSet rows and saves them through adapters from DataAdapterFactory. Duplicate-key
 * style exceptions are caught and treated as data that already exists. AddAdministrator ensures
 * the role exists, reloads it by name if the insert failed, and only then links the new user to
 * that role's id.
 */
namespace Vallevan.Security.Database.Reorganization
{
	using System;
	using System.Data;
	using System.Text;
	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary.Security;
	using Vallevan.EnterpriseLibrary.Security.Database;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan.Configuration;

	public class DeveloperConsoleController
	{
		public DeveloperConsoleController()
		{
		}

		/// <summary>
		/// A duplicate application name is swallowed, so the row already stored is left untouched.
		/// </summary>
		public static void AddApplication(string applicationName, string applicationDescription)
		{
			ApplicationDataSet data = new ApplicationDataSet();

			//
			// Insert the application
			//
			data.Application.AddApplicationRow(applicationName, applicationDescription);
		
			try
			{
				DataAdapterFactory.GetApplicationDataAdapter().Update(data);
			}
			catch(DuplicateKeyException)
			{
			}
		}

		public static void AddAdministrator(IConnectedDataAdapterFactory dataAdaperFactory, string userName, string password, 
			string roleName, string roleDescription)
		{
			using(IVallevanTransaction t = dataAdaperFactory.GetVallevanTransaction())
			{			
				// create administrator role
				RoleDataSet roles = new RoleDataSet();
				try
				{
					roles.Role.AddRoleRow(roleName, roleDescription, true);
					DataAdapterFactory.GetRoleDataAdapter().Update(roles);
				}
				catch(DuplicateKeyException)
				{
				}
				catch(IndexAlreadyExistsException)
				{
				}
				catch(AlreadyExistsException)
				{
				}
				// a role of that name exists already: the user joins that one
				if(roles.Role[0].RowState == DataRowState.Added)
				{
					// After a failed update the row is still Added, so the role is read back by
					// name to get the stored RoleId used below.
					roles = new RoleDataSet();
					DataAdapterFactory.GetRoleDataAdapter().FillByRoleName(roles, roleName);
				}

				// create admin user
				try
				{
					UserRolesDataSet users = new UserRolesDataSet();
					UserRolesDataSet.UserRow user = users.User.NewUserRow();
					user.UserName = userName;
					user.UserPassword = GetPasswordBytes(password);
					user.UserEmail = "";
					user.UserPasswordQuestion = "";
					user.UserPasswordAnswer = GetPasswordBytes("");
					user.UserIsApproved = true;
					user.UserLastActivityDate = DateTime.UtcNow;
					user.UserCanLogin = true;
					user.UserLastLockoutDate = DateTime.UtcNow;
					user.UserCreationDate = DateTime.UtcNow;
					user.UserLastLoginDate = DateTime.UtcNow;
					user.UserLastPasswordChangedDate = DateTime.UtcNow;
				
					users.User.AddUserRow(user);
					// Links the user to roles.Role[0], which is either the newly inserted role or
					// the one reloaded by name.
					users.RoleUser.AddRoleUserRow(user.UserId, roles.Role[0].RoleId);
					DataAdapterFactory.GetUserRolesDataAdapter().Update(users);
				}
				catch(DuplicateKeyException)
				{
				}
				catch(AlreadyExistsException)
				{
				}
				catch(IndexAlreadyExistsException)
				{
				}

				// Reached only if every exception thrown was one of those caught; any other
				// exception leaves the using block before Commit.
				t.Commit();
			}
		}

		private static byte[] GetPasswordBytes(string password)
		{
			// Encoding.Unicode is UTF-16 little-endian, so each character becomes two bytes and an
			// empty string gives an empty array.
			return Encoding.Unicode.GetBytes(password);
		}
	}
}
