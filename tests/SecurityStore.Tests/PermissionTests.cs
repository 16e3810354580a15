/*
 * Tests permission types, permission definitions and role grants against the provider built from
 * entlib.config, with three tests using PermissionTypeDataAdapter directly.
 * SecurityDatabase.Create builds the database only once per run, so rows added by one test remain
 * for the tests after it. TypeNamed finds a type by its description, because a new type is added
 * with Id 0 and its stored Id must be read back. A typical flow adds a type, reads its Id, saves
 * definitions that use it, grants them to a role, and then reads the permissions of a principal.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web.Security;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Xunit;

namespace SecurityStore.Tests
{
	/// <summary>
	/// Permission types, permissions and role grants through the provider that PermissionFactory
	/// builds from the "PermissionProvider" entry of entlib.config.
	/// </summary>
	public class PermissionTests
	{
		/// <summary>
		/// Every test uses this provider instance, built in the constructor.
		/// </summary>
		readonly IPermissionProvider provider;

		public PermissionTests()
		{
			// The database is set up before the provider is built, so the provider opens an
			// existing database.
			SecurityDatabase.Create("secstore_tests");
			provider = PermissionFactory.GetPermissionProvider("PermissionProvider",
				new FileConfigurationSource(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "entlib.config")));
		}

		PermissionType TypeNamed(string description)
		{
			// Lists every type and picks the one with this description; the tests read null as
			// renamed or deleted.
			return provider.GetPermissionTypes().SingleOrDefault(t => t.Description == description);
		}

		[Fact]
		public void FactoryBuildsTheConfiguredProvider()
		{
			Assert.IsType<VallevanDatabasePermissionProvider>(provider);
		}

		[Fact]
		public void AddUpdateAndDeletePermissionTypes()
		{
			// Id 0 is passed for a new type, and the stored Id is read back through TypeNamed.
			provider.AddPermissionType(new PermissionType(0, "Print", PermissionScope.WebPage));
			PermissionType type = TypeNamed("Print");
			Assert.Equal(PermissionScope.WebPage, type.Scope);

			// The update is keyed by Id, so the old description is gone and the new scope is
			// stored.
			provider.UpdatePermissionType(new PermissionType(type.Id, "Print all", PermissionScope.DataSource));
			Assert.Null(TypeNamed("Print"));
			Assert.Equal(PermissionScope.DataSource, TypeNamed("Print all").Scope);

			provider.DeletePermissionType(type.Id);
			Assert.Null(TypeNamed("Print all"));
		}

		[Fact]
		public void AMissingPermissionTypeIsNotFoundAgainWhenCachingIsOn()
		{
			// Each fill gets a set that the cache accepts; a cached empty result must not turn
			// the second look-up into a find.
			for (int i = 0; i < 2; i++)
			{
				PermissionTypeDataSet ds = new PermissionTypeDataSet();
				ds.ExtendedProperties["DataChangeFrequency"] = "AlmostNever";
				// No type has this Id, so both fills return false; on the second pass the cache
				// holds the empty first result and must still not report a find.
				Assert.False(DataAdapterFactory.GetPermissionTypeDataAdapter().FillByPermissionTypeId(ds, 999999));
			}
		}

		[Fact]
		public void AnAdapterFilledAgainAfterTheThreadsTransactionEndsRunsWithoutIt()
		{
			// One adapter is filled inside a thread transaction and again after it is committed
			// and disposed; the second fill must run without the ended transaction.
			PermissionTypeDataAdapter adapter = new PermissionTypeDataAdapter();
			using (IVallevanTransaction transaction = new VallevanTransaction())
			{
				Assert.False(adapter.FillByPermissionTypeId(new PermissionTypeDataSet(), 999999));
				transaction.Commit();
			}
			Assert.False(adapter.FillByPermissionTypeId(new PermissionTypeDataSet(), 999999));
		}

		[Fact]
		public void AFillAfterGetFillParametersWithNoValueSetLoadsAllRows()
		{
			provider.AddPermissionType(new PermissionType(0, "Print", PermissionScope.WebPage));
			PermissionTypeDataAdapter adapter = new PermissionTypeDataAdapter();
			// GetFillParameters is called without setting any value, and the Fill that follows
			// must still load every row.
			adapter.GetFillParameters();
			PermissionTypeDataSet ds = new PermissionTypeDataSet();
			adapter.Fill(ds);
			// Select finds exactly one Print row among the loaded types.
			Assert.Single(ds.PermissionType.Select("PermissionTypeDescription = 'Print'"));
		}

		[Fact]
		public void AddUpdateAndDeletePermissions()
		{
			provider.AddPermissionType(new PermissionType(0, "Export", PermissionScope.Transaction));
			int typeId = TypeNamed("Export").Id;
			provider.SavePermissions(new[] {
				new PermissionDefinition("Invoices.Export", 1, "Export invoices", "Invoices", typeId, PermissionType.ClassSecurity) });
			// Saving again adds only names not stored yet.
			provider.SavePermissions(new[] {
				new PermissionDefinition("Invoices.Export", 1, "Changed", "Invoices", typeId, PermissionType.ClassSecurity),
				new PermissionDefinition("Invoices.Archive", 2, "Archive invoices", "Invoices", typeId, PermissionType.ClassSecurity) });
			// AddPermissionDefinition stores one more definition directly, so three exist for
			// Invoices.
			provider.AddPermissionDefinition(new PermissionDefinition("Invoices.Purge", 3, "Purge invoices", "Invoices", typeId, PermissionType.ClassSecurity));

			PermissionDefinition[] stored = provider.GetPermissionDefinitions().Where(d => d.VallevanObjectName == "Invoices").OrderBy(d => d.Name).ToArray();
			// Ordered by name as Archive, Export, Purge; stored[1] is Export, which keeps its
			// first description because the second save skipped names already stored.
			Assert.Equal(new[] { "Invoices.Archive", "Invoices.Export", "Invoices.Purge" }, stored.Select(d => d.Name).ToArray());
			Assert.Equal("Export invoices", stored[1].Description);
			// ObjectType comes from the scope of the type used, Transaction here, as its int
			// value.
			Assert.Equal((int)PermissionScope.Transaction, stored[1].ObjectType);
			// Saving definitions also records the object name as a target with the type's scope.
			PermissionTargetDefinition target = provider.GetPermissionTargetDefinitions().Single(t => t.TargetName == "Invoices");
			Assert.Equal(PermissionScope.Transaction, target.Scope);

			provider.UpdatePermissionDefinition(new PermissionDefinition("Invoices.Purge", 3, "Purge old invoices", "Invoices", typeId, PermissionType.ClassSecurity));
			Assert.Equal("Purge old invoices", provider.GetPermissionDefinitions().Single(d => d.Name == "Invoices.Purge").Description);

			// Only name, number and type are given for the delete; description and object name are
			// null.
			provider.DeletePermissionDefinition(new PermissionDefinition("Invoices.Purge", 3, null, null, typeId, 0));
			Assert.DoesNotContain(provider.GetPermissionDefinitions(), d => d.Name == "Invoices.Purge");
		}

		[Fact]
		public void GrantAndRevokeToRoles()
		{
			MembershipCreateStatus status;
			// The user and the role go through the configured membership and role providers; the
			// grants go through this provider.
			Membership.CreateUser("ivy", "pass1", "ivy@example.org", null, null, true, out status);
			Assert.Equal(MembershipCreateStatus.Success, status);
			Roles.CreateRole("Clerks");
			Roles.AddUsersToRoles(new[] { "ivy" }, new[] { "Clerks" });
			provider.AddPermissionType(new PermissionType(0, "Approve", PermissionScope.Transaction));
			int typeId = TypeNamed("Approve").Id;
			provider.SavePermissions(new[] {
				new PermissionDefinition("Orders.Approve", 1, "Approve orders", "Orders", typeId, PermissionType.ClassSecurity),
				new PermissionDefinition("Orders.Reject", 2, "Reject orders", "Orders", typeId, PermissionType.ClassSecurity) });

			// The first argument adds grants and the second removes them; here both permissions
			// are added and none removed.
			provider.UpdateRolePermissions(new[] { new RolePermission { RoleName = "Clerks", Permissions = new[] { "Orders.Approve", "Orders.Reject" } } },
				new RolePermission[0]);
			RolePermission granted = provider.GetRolePermissions("Clerks").Single();
			Assert.Equal(new[] { "Orders.Approve", "Orders.Reject" }, granted.Permissions.OrderBy(p => p).ToArray());
			Assert.Contains(provider.GetRolePermissions(), r => r.RoleName == "Clerks");

			// The principal carries the roles the role provider reports, and GetPermissions
			// answers with the grants of those roles.
			IPrincipal ivy = new GenericPrincipal(new GenericIdentity("ivy"), Roles.GetRolesForUser("ivy"));
			Assert.Equal(new[] { "Orders.Approve", "Orders.Reject" }, provider.GetPermissions(ivy).OrderBy(p => p).ToArray());

			// Removing Reject from the role leaves only Approve.
			provider.UpdateRolePermissions(new RolePermission[0],
				new[] { new RolePermission { RoleName = "Clerks", Permissions = new[] { "Orders.Reject" } } });
			Assert.Equal(new[] { "Orders.Approve" }, provider.GetPermissions(ivy));
			// A principal with no roles gets no permissions.
			Assert.Empty(provider.GetPermissions(new GenericPrincipal(new GenericIdentity("nobody"), new string[0])));
		}
	}
}
