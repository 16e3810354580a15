/*
 * Implements the ASP.NET membership provider contract by forwarding each call to a server object.
 * That object is obtained through RemotingHelper when the instance is built and cast to
 * IRemotingServerMembershipProvider. Arguments and out parameters pass straight through, and the
 * provider keeps no state of its own beyond that server reference. User data comes back as
 * MembershipUserStruct values or arrays, which are turned into MembershipUser objects that carry
 * this provider's Name, either inline or through RemoteMembershipUser. Policy properties are read
 * from the server on every access, so nothing is cached locally.
 */
using System.Web.Security;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Remoting;

namespace Vallevan.Security.RemoteProvidersClient {
	public class RemoteMembershipProviderRemotingClient : MembershipProvider {
		/// <summary>
		/// The field initializer sets this once per instance, before any constructor body runs; if
		/// the returned object does not implement the interface, the cast throws and the provider
		/// cannot be created.
		/// </summary>
		private IRemotingServerMembershipProvider remoteServer = (IRemotingServerMembershipProvider) RemotingHelper.GetObject(typeof(IRemotingServerMembershipProvider));

		/// <summary>
		/// Both get and set go to the remote object, so this instance keeps no copy of the
		/// application name.
		/// </summary>
		public override string ApplicationName {
			get {
				return this.remoteServer.ApplicationName;
			}
			set {
				this.remoteServer.ApplicationName=value;
			}
		}

		public override bool ChangePassword(string username, string oldPassword, string newPassword) {
			return this.remoteServer.ChangePassword(username, oldPassword, newPassword);
		}

		public override bool ChangePasswordQuestionAndAnswer(
			string username, 
			string password, 
			string newPasswordQuestion, 
			string newPasswordAnswer) {
			return this.remoteServer.ChangePasswordQuestionAndAnswer(
				username, password, newPasswordQuestion, newPasswordAnswer);
		}

		public override MembershipUser CreateUser(
			string username, 
			string password, 
			string email, 
			string passwordQuestion,
			string passwordAnswer, 
			bool isApproved, 
			object providerUserKey, 
			out MembershipCreateStatus status) {

			// The remote call fills status, and it reaches the caller unchanged, even when no user
			// comes back.
			MembershipUserStruct result = this.remoteServer.CreateUser(
				username, 
				password, 
				email, 
				passwordQuestion, 
				passwordAnswer, 
				isApproved, 
				providerUserKey, 
				out status);
			// A null UserName in the returned struct means no user was created, so the caller gets
			// null along with whatever status the server set.
			if (result.UserName == null) return null;

			// The user is rebuilt locally from the struct under this provider's Name, as the
			// provider name the server reported is not registered here.
			return new MembershipUser(
				this.Name, 
				result.UserName, 
				result.ProviderUserKey, 
				result.Email, 
				result.PasswordQuestion, 
				result.Comment, 
				result.IsApproved, 
				result.IsLockedOut, 
				result.CreationDate, 
				result.LastLoginDate, 
				result.LastActivityDate, 
				result.LastPasswordChangedDate, 
				result.LastLockoutDate);
		}

		public override bool DeleteUser(string username, bool deleteAllRelatedData) {
			return remoteServer.DeleteUser(username, deleteAllRelatedData);
		}

		/// <summary>
		/// Each policy property below makes a fresh remote call on every read, so repeated checks
		/// within one request each go to the server.
		/// </summary>
		public override bool EnablePasswordReset {
			get {
				return this.remoteServer.GetEnablePasswordReset();
			}
		}

		public override bool EnablePasswordRetrieval {
			get {
				return this.remoteServer.GetEnablePasswordRetrieval();
			}
		}

		public override MembershipUserCollection FindUsersByEmail(
			string emailToMatch, 
			int pageIndex, 
			int pageSize, 
			out int totalRecords) {
			// The remote call sets totalRecords; the array it returns is wrapped in a collection
			// of RemoteMembershipUser objects named after this provider.
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(
				this.Name, 
				remoteServer.FindUsersByEmail(
					emailToMatch, 
					pageIndex, 
					pageSize, 
					out totalRecords)
				);
		}

		public override MembershipUserCollection FindUsersByName(
			string usernameToMatch, 
			int pageIndex, 
			int pageSize, 
			out int totalRecords) {
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(
				this.Name, 
				remoteServer.FindUsersByName(
					usernameToMatch, 
					pageIndex, 
					pageSize, 
					out totalRecords)
				);
		}

		/// <summary>
		/// Paging values reach the server untouched; under the zero-based membership paging
		/// contract, pageIndex 2 with pageSize 10 asks for the third page of ten.
		/// </summary>
		public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) {
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(
				this.Name, 
				remoteServer.GetAllUsers(
					pageIndex, 
					pageSize, 
					out totalRecords));
		}

		public override int GetNumberOfUsersOnline() {
			return this.remoteServer.GetNumberOfUsersOnline();
		}

		/// <summary>
		/// The server decides whether retrieval is allowed and whether answer matches; the password
		/// string is returned as it arrives.
		/// </summary>
		public override string GetPassword(string username, string answer) {
			return this.remoteServer.GetPassword(username, answer);
		}

		/// <summary>
		/// Rebuilds the user from the server's struct under this provider's Name.
		/// </summary>
		public override MembershipUser GetUser(string username, bool userIsOnline) {
			MembershipUserStruct result = remoteServer.GetUserByName(username, userIsOnline);
			if (result.UserName == null) return null;
			return new MembershipUser(
				this.Name, 
				result.UserName, 
				result.ProviderUserKey, 
				result.Email, 
				result.PasswordQuestion, 
				result.Comment, 
				result.IsApproved, 
				result.IsLockedOut, 
				result.CreationDate, 
				result.LastLoginDate, 
				result.LastActivityDate, 
				result.LastPasswordChangedDate, 
				result.LastLockoutDate);
		}

		/// <summary>
		/// Works like the name overload but looks the user up by providerUserKey; a struct with a
		/// null UserName means no match and yields null.
		/// </summary>
		public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) {
			MembershipUserStruct result = remoteServer.GetUserByKey(providerUserKey, userIsOnline);
			if (result.UserName == null) return null;
			return new MembershipUser(
				this.Name, 
				result.UserName, 
				result.ProviderUserKey, 
				result.Email, 
				result.PasswordQuestion, 
				result.Comment, 
				result.IsApproved, 
				result.IsLockedOut, 
				result.CreationDate, 
				result.LastLoginDate, 
				result.LastActivityDate, 
				result.LastPasswordChangedDate, 
				result.LastLockoutDate);
		}

		public override string GetUserNameByEmail(string email) {
			return this.remoteServer.GetUserNameByEmail(email);
		}

		public override int MaxInvalidPasswordAttempts {
			get { 
				return this.remoteServer.GetMaxInvalidPasswordAttempts(); 
			}
		}

		public override int MinRequiredNonAlphanumericCharacters {
			get { 
				return this.remoteServer.GetMinRequiredNonAlphanumericCharacters(); 
			}
		}

		public override int MinRequiredPasswordLength {
			get { 
				return this.remoteServer.GetMinRequiredPasswordLength(); 
			}
		}

		public override int PasswordAttemptWindow {
			get { 
				return this.remoteServer.GetPasswordAttemptWindow(); 
			}
		}

		public override MembershipPasswordFormat PasswordFormat {
			get {
				return this.remoteServer.GetPasswordFormat();
			}
		}

		public override string PasswordStrengthRegularExpression {
			get { 
				return this.remoteServer.GetPasswordStrengthRegularExpression(); 
			}
		}

		public override bool RequiresQuestionAndAnswer {
			get { 
				return this.remoteServer.GetRequiresQuestionAndAnswer();
			}
		}

		public override bool RequiresUniqueEmail {
			get { 
				return this.remoteServer.GetRequiresUniqueEmail(); 
			}
		}

		public override string ResetPassword(string username, string answer) {
			return this.remoteServer.ResetPassword(username, answer);
		}

		public override bool UnlockUser(string userName) {
			return this.remoteServer.UnlockUser(userName);
		}

		/// <summary>
		/// The user is converted into a MembershipUserStruct before sending, and no result from the
		/// server is read back into user.
		/// </summary>
		public override void UpdateUser(MembershipUser user) {
			MembershipUserStruct userStruct = new MembershipUserStruct(user);
			remoteServer.UpdateUser(userStruct);
		}

		/// <summary>
		/// The server alone decides validation; its boolean is returned with no further checks
		/// here.
		/// </summary>
		public override bool ValidateUser(string username, string password) {
			return this.remoteServer.ValidateUser(username, password);
		}
	}
}
