/*
 * Tests user accounts through the static Membership API and, in two tests, through the user data
 * adapter directly. Every test instance first calls SecurityDatabase.Create, which builds the
 * database only on its first call per run. Users made by earlier tests therefore remain, and each
 * test works with user names of its own. The Create helper makes a user with password pass1 and
 * asserts success, and Names turns a page of users into an array of names for comparison.
 */
using System;
using System.Text;
using System.Web.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Xunit;

namespace SecurityStore.Tests
{
	/// <summary>
	/// Users through System.Web.Security.Membership, configured (App.config) with the database
	/// membership provider over the MySQL adapters.
	/// </summary>
	public class MembershipTests
	{
		/// <summary>
		/// The constructor runs before every test, but only the first call per run builds the
		/// database, so all tests share one database.
		/// </summary>
		public MembershipTests()
		{
			SecurityDatabase.Create("secstore_tests");
		}

		static MembershipUser Create(string name, string email)
		{
			MembershipCreateStatus status;
			// Null question and answer, approved; the out status, not an exception, tells whether
			// the user was made.
			MembershipUser user = Membership.CreateUser(name, "pass1", email, null, null, true, out status);
			Assert.Equal(MembershipCreateStatus.Success, status);
			return user;
		}

		[Fact]
		public void CreateValidateAndChangePassword()
		{
			MembershipUser user = Create("ana", "ana@example.org");
			Assert.Equal("ana", user.UserName);
			Assert.Equal("ana@example.org", Membership.GetUser("ana").Email);

			Assert.True(Membership.ValidateUser("ana", "pass1"));
			Assert.False(Membership.ValidateUser("ana", "pass2"));

			// A wrong old password makes ChangePassword return false and leaves pass1 valid; only
			// the right one changes it.
			Assert.False(Membership.Provider.ChangePassword("ana", "wrong", "pass2"));
			Assert.True(Membership.Provider.ChangePassword("ana", "pass1", "pass2"));
			Assert.False(Membership.ValidateUser("ana", "pass1"));
			Assert.True(Membership.ValidateUser("ana", "pass2"));
		}

		[Fact]
		public void LockOutAndUnlock()
		{
			MembershipUser user = Create("bea", "bea@example.org");
			// The provider locks a user out through UpdateUser: UserCanLogin follows IsLockedOut.
			Membership.UpdateUser(new MembershipUser(user.ProviderName, user.UserName, user.ProviderUserKey, user.Email,
				user.PasswordQuestion, user.Comment, user.IsApproved, true, user.CreationDate, user.LastLoginDate,
				user.LastActivityDate, user.LastPasswordChangedDate, DateTime.UtcNow));
			// GetUser reads the stored user again, so IsLockedOut shows the saved update.
			Assert.True(Membership.GetUser("bea").IsLockedOut);
			Assert.False(Membership.ValidateUser("bea", "pass1"));

			// UnlockUser returns true, and the unchanged password works again.
			Assert.True(Membership.Provider.UnlockUser("bea"));
			Assert.False(Membership.GetUser("bea").IsLockedOut);
			Assert.True(Membership.ValidateUser("bea", "pass1"));
		}

		[Fact]
		public void RepeatedWrongPasswordsLockTheUserOut()
		{
			Create("ned", "ned@example.org");
			// Each wrong password counts toward MaxInvalidPasswordAttempts; after that many
			// failures the user is locked out, and even the right password fails.
			for (int i = 0; i < Membership.MaxInvalidPasswordAttempts; i++)
				Assert.False(Membership.ValidateUser("ned", "wrong"));
			Assert.True(Membership.GetUser("ned").IsLockedOut);
			Assert.False(Membership.ValidateUser("ned", "pass1"));
			// An unknown name gives null, not an exception.
			Assert.Null(Membership.GetUser("nobody"));
		}

		[Fact]
		public void FindByNameAndEmailPageByPage()
		{
			Create("cyd1", "cyd1@cyd.example");
			Create("cyd2", "cyd2@cyd.example");
			Create("cyd3", "cyd3@other.example");

			int total;
			// cyd% matches the three names; page 0 of size 2 holds cyd1 and cyd2, page 1 holds
			// cyd3, and total counts all three matches.
			MembershipUserCollection page = Membership.FindUsersByName("cyd%", 0, 2, out total);
			Assert.Equal(3, total);
			Assert.Equal(new[] { "cyd1", "cyd2" }, Names(page));
			Assert.Equal(new[] { "cyd3" }, Names(Membership.FindUsersByName("cyd%", 1, 2, out total)));

			// The provider matches the end of the address.
			Assert.Equal(new[] { "cyd1", "cyd2" }, Names(Membership.FindUsersByEmail("@cyd.example", 0, 10, out total)));
			// Total now counts the e-mail search: two addresses end in @cyd.example.
			Assert.Equal(2, total);
			Assert.Equal("cyd3", Membership.GetUserNameByEmail("cyd3@other.example"));

			int all;
			// The first call, with a page size of 1, only fetches the total; the second asks for
			// one page of that size to get every user.
			Membership.GetAllUsers(0, 1, out all);
			MembershipUserCollection everyone = Membership.GetAllUsers(0, all, out all);
			Assert.Equal(all, everyone.Count);
			Assert.NotNull(everyone["cyd2"]);
			// This test alone made three users, so page 1 of size 1 holds exactly one.
			Assert.Single(Membership.GetAllUsers(1, 1, out all));
		}

		[Fact]
		public void DeleteUser()
		{
			Create("dee", "dee@example.org");
			Assert.True(Membership.DeleteUser("dee"));
			int total;
			Assert.Empty(Membership.FindUsersByName("dee", 0, 10, out total));
			Assert.False(Membership.ValidateUser("dee", "pass1"));
			// A second delete of the same name returns false.
			Assert.False(Membership.DeleteUser("dee"));
		}

		[Fact]
		public void DuplicateAndEmptyUserNamesAreRefused()
		{
			Create("eve", "eve@example.org");
			MembershipCreateStatus status;
			// A second insert of the name is refused by the adapter's unique-name check; the provider
			// answers with a provider error.
			Assert.Null(Membership.CreateUser("eve", "pass1", "eve2@example.org", null, null, true, out status));
			Assert.Equal(MembershipCreateStatus.ProviderError, status);
			int total;
			// The refused insert leaves only the first user of that name.
			Assert.Single(Membership.FindUsersByName("eve", 0, 10, out total));

			// An empty name gives InvalidUserName and a one-character password InvalidPassword,
			// each with a null user.
			Assert.Null(Membership.Provider.CreateUser("", "pass1", "x@example.org", null, null, true, null, out status));
			Assert.Equal(MembershipCreateStatus.InvalidUserName, status);
			Assert.Null(Membership.Provider.CreateUser("fay", "p", "fay@example.org", null, null, true, null, out status));
			Assert.Equal(MembershipCreateStatus.InvalidPassword, status);
		}

		[Fact]
		public void InsertSavedAgainAfterADuplicateNameKeepsThePassword()
		{
			Create("jon", "jon@example.org");
			UserDataSet users = new UserDataSet();
			UserDataSet.UserRow row = users.User.NewUserRow();
			row.UserName = "jon";
			// The row is built by hand, with the password stored as the Encoding.Unicode bytes of
			// the clear text, which ValidateUser accepts below.
			row.UserPassword = Encoding.Unicode.GetBytes("pass1");
			row.UserEmail = "jon2@example.org";
			row.UserPasswordQuestion = "";
			row.UserPasswordAnswer = new byte[0];
			row.UserIsApproved = true;
			row.UserCanLogin = true;
			row.UserLastActivityDate = row.UserCreationDate = row.UserLastPasswordChangedDate = DateTime.UtcNow;
			// Dates never set are stored as DateTime.MinValue.
			row.UserLastLoginDate = row.UserLastLockoutDate = DateTime.MinValue;
			users.User.AddUserRow(row);
			IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
			// The name is taken, so Update throws; the same row stays in the set and is saved
			// again after the rename, and the password must survive that second save.
			Assert.ThrowsAny<Vallevan.Exception>(() => adapter.Update(users));

			row.UserName = "jon2";
			adapter.Update(users);
			Assert.True(Membership.ValidateUser("jon2", "pass1"));
		}

		[Fact]
		public void UpdateSavedAgainAfterADuplicateNameKeepsThePassword()
		{
			Create("kim", "kim@example.org");
			Create("lea", "lea@example.org");
			UserDataSet users = new UserDataSet();
			IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
			// The loaded row is edited in place: a new password and a name that belongs to another
			// user.
			adapter.FillByUserName(users, "kim");
			UserDataSet.UserRow row = users.User[0];
			row.UserPassword = Encoding.Unicode.GetBytes("pass2");
			row.UserName = "lea";
			Assert.ThrowsAny<Vallevan.Exception>(() => adapter.Update(users));

			// Putting the name back lets the retry succeed; validating with pass2 shows that the
			// password edited before the failed save was still written.
			row.UserName = "kim";
			adapter.Update(users);
			Assert.True(Membership.ValidateUser("kim", "pass2"));
		}

		[Fact]
		public void AFillAfterTheFilterChangesIsNotAnsweredFromTheCache()
		{
			Create("uma", "uma@example.org");
			IGetUserDataAdapter adapter = DataAdapterFactory.GetGetUserDataAdapter();
			GetUserDataSet before = new GetUserDataSet(), after = new GetUserDataSet();
			// A set whose data seldom change is kept in the cache.
			before.ExtendedProperties["DataChangeFrequency"] = after.ExtendedProperties["DataChangeFrequency"] = "AlmostNever";
			adapter.Fill(before, "uma");
			Assert.Single(before.User);
			// The new Filter must make the next Fill go to the database; an answer from the first
			// fill's cached result would put the user's row into after.
			adapter.Filter = "`UserEmail` = 'other@example.org'";
			adapter.Fill(after, "uma");
			Assert.Empty(after.User);
		}

		/// <summary>
		/// Keeps the collection's enumeration order, so the assertions compare pages in the order
		/// the provider returns them.
		/// </summary>
		static string[] Names(MembershipUserCollection users)
		{
			string[] names = new string[users.Count];
			int i = 0;
			foreach (MembershipUser user in users)
				names[i++] = user.UserName;
			return names;
		}
	}
}
