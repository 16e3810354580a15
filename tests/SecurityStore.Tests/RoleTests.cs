using System;
using System.Data;
using System.Linq;
using System.Web.Security;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;
using Xunit;

namespace SecurityStore.Tests
{
	/// <summary>
	/// Roles through System.Web.Security.Roles, configured (App.config) with the database role provider.
	/// </summary>
	public class RoleTests
	{
		public RoleTests()
		{
			SecurityDatabase.Create("secstore_tests");
		}

		static void CreateUser(string name)
		{
			MembershipCreateStatus status;
			Membership.CreateUser(name, "pass1", name + "@example.org", null, null, true, out status);
			Assert.Equal(MembershipCreateStatus.Success, status);
		}

		[Fact]
		public void RolesAndTheirUsers()
		{
			CreateUser("gil");
			CreateUser("hal");
			// Role names are stored in sentence case.
			Roles.CreateRole("writers");
			Roles.CreateRole("Readers");
			Assert.True(Roles.RoleExists("Writers"));
			Assert.Contains("Writers", Roles.GetAllRoles());
			// A name taken already is refused as the role name index's duplicate.
			Assert.ThrowsAny<Vallevan.IndexAlreadyExistsException>(() => Roles.CreateRole("Readers"));

			Roles.AddUsersToRoles(new[] { "gil", "hal" }, new[] { "Writers", "Readers" });
			Assert.True(Roles.IsUserInRole("gil", "Writers"));
			Assert.Equal(new[] { "gil", "hal" }, Roles.GetUsersInRole("Readers").OrderBy(n => n).ToArray());
			Assert.Equal(new[] { "Readers", "Writers" }, Roles.GetRolesForUser("hal").OrderBy(n => n).ToArray());

			Roles.RemoveUsersFromRoles(new[] { "hal" }, new[] { "Writers" });
			Assert.False(Roles.IsUserInRole("hal", "Writers"));
			Assert.True(Roles.IsUserInRole("hal", "Readers"));
			Assert.Equal(new[] { "gil" }, Roles.GetUsersInRole("Writers"));

			// A role with users is kept when asked to refuse populated roles.
			Assert.Throws<Vallevan.Exception>(() => Roles.DeleteRole("Writers", true));
			Assert.True(Roles.DeleteRole("Writers", false));
			Assert.False(Roles.RoleExists("Writers"));
			Assert.Equal(new[] { "Readers" }, Roles.GetRolesForUser("gil"));

			// A user in a role is deleted with its memberships.
			Assert.True(Membership.DeleteUser("gil"));
			Assert.Equal(new[] { "hal" }, Roles.GetUsersInRole("Readers"));
		}

		[Fact]
		public void AReaderOpenedAgainAfterTheThreadsTransactionEndsRunsWithoutIt()
		{
			InAdministratorRoleDataReader reader = new InAdministratorRoleDataReader();
			using (IVallevanTransaction transaction = new VallevanTransaction())
			{
				Assert.False(reader.Open("ivy").Read());
				reader.Close();
				transaction.Commit();
			}
			IDataReader rows = reader.Open("ivy");
			Assert.False(rows.Read());
			reader.Close();
		}
	}
}
