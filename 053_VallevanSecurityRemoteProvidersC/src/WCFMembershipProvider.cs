/*
 * Adapts the ASP.NET MembershipProvider contract to a remote membership service by forwarding
 * every member to one WCF proxy held per provider instance. Calls that return a single user get
 * back a struct-shaped value, which is turned into a MembershipUser stamped with this provider's
 * Name, while UpdateUser makes the opposite conversion before sending. Password and policy
 * settings are not stored locally: each property read is another service call, so the remote side
 * stays the single source of these values.
 */
using System.Web.Security;
using System.Configuration.Provider;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	public class WCFMembershipProvider : MembershipProvider
	{
		/// <summary>
		/// Created with the provider and shared by all its members for the provider's whole life;
		/// no other state is kept in this class.
		/// </summary>
		WCFMembershipProviderProxy wcfMembershipProxy = new WCFMembershipProviderProxy();

		/// <summary>
		/// Both accessors go straight to the service with no local copy, so a value set here is
		/// only seen again if the service keeps it.
		/// </summary>
		public override string ApplicationName
		{
			get
			{
				return wcfMembershipProxy.GetApplicationName();
			}
			set
			{
				wcfMembershipProxy.SetApplicationName(value);
			}
		}

		public override bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			return wcfMembershipProxy.ChangePassword(username, oldPassword, newPassword);
		}

		public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
		{
			return wcfMembershipProxy.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
		}

		public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
		{
			MembershipUserStruct us = wcfMembershipProxy.CreateUser(username, password, email, passwordQuestion,
				passwordAnswer, isApproved, providerUserKey, out status);
			// A null user name in the service's answer stands for a failed creation, and null is
			// returned then, as MembershipProvider callers expect.
			if (us.UserName == null) return null;
			// Builds the user from the returned struct field by field, under this provider's Name
			// (the service's provider is not registered here); status is set by the service
			// through the out parameter.
			return new MembershipUser(Name, us.UserName, us.ProviderUserKey, us.Email,
				us.PasswordQuestion, us.Comment, us.IsApproved, us.IsLockedOut,
				us.CreationDate, us.LastLoginDate, us.LastActivityDate,
				us.LastPasswordChangedDate, us.LastLockoutDate);
		}

		public override bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			return wcfMembershipProxy.DeleteUser(username, deleteAllRelatedData);
		}

		/// <summary>
		/// Like every policy property below, this read costs a round trip, so callers that check it
		/// repeatedly pay for each check.
		/// </summary>
		public override bool EnablePasswordReset
		{
			get
			{
				return wcfMembershipProxy.GetEnablePasswordReset();
			}
		}

		public override bool EnablePasswordRetrieval
		{
			get
			{
				return wcfMembershipProxy.GetEnablePasswordRetrieval();
			}
		}

		/// <summary>
		/// The service fills totalRecords through the out parameter, and pageIndex and pageSize
		/// pass through unchanged; its result goes with this provider's Name to the helper that
		/// builds the returned collection.
		/// </summary>
		public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(Name, wcfMembershipProxy.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords));
		}

		public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(Name, wcfMembershipProxy.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords));
		}

		public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			return RemoteMembershipUser.GetRemoteMembershipUserCollection(Name, wcfMembershipProxy.GetAllUsers(pageIndex, pageSize, out totalRecords));
		}

		public override int GetNumberOfUsersOnline()
		{
			return wcfMembershipProxy.GetNumberOfUsersOnline();
		}

		public override string GetPassword(string username, string answer)
		{
			return wcfMembershipProxy.GetPassword(username, answer);
		}

		public override MembershipUser GetUser(string username, bool userIsOnline)
		{
			MembershipUserStruct us = wcfMembershipProxy.GetUserByName(username, userIsOnline);
			// Not found is signalled by a null UserName and mapped to null; userIsOnline is only
			// forwarded, so any last-activity update happens on the service side.
			if (us.UserName == null) return null;
			return new MembershipUser(Name, us.UserName, us.ProviderUserKey, us.Email,
				us.PasswordQuestion, us.Comment, us.IsApproved, us.IsLockedOut,
				us.CreationDate, us.LastLoginDate, us.LastActivityDate,
				us.LastPasswordChangedDate, us.LastLockoutDate);
		}

		/// <summary>
		/// Same mapping as the name lookup above, except that the service is queried by the
		/// provider key.
		/// </summary>
		public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
		{
			MembershipUserStruct us = wcfMembershipProxy.GetUserByKey(providerUserKey, userIsOnline);
			if (us.UserName == null) return null;
			return new MembershipUser(Name, us.UserName, us.ProviderUserKey, us.Email,
				us.PasswordQuestion, us.Comment, us.IsApproved, us.IsLockedOut,
				us.CreationDate, us.LastLoginDate, us.LastActivityDate,
				us.LastPasswordChangedDate, us.LastLockoutDate);
		}

		public override string GetUserNameByEmail(string email)
		{
			return wcfMembershipProxy.GetUserNameByEmail(email);
		}

		public override int MaxInvalidPasswordAttempts
		{
			get
			{
				return wcfMembershipProxy.GetMaxInvalidPasswordAttempts();
			}
		}

		public override int MinRequiredNonAlphanumericCharacters
		{
			get
			{
				return wcfMembershipProxy.GetMinRequiredNonAlphanumericCharacters();
			}
		}

		public override int MinRequiredPasswordLength
		{
			get
			{
				return wcfMembershipProxy.GetMinRequiredPasswordLength();
			}
		}

		public override int PasswordAttemptWindow
		{
			get
			{
				return wcfMembershipProxy.GetPasswordAttemptWindow();
			}
		}

		public override MembershipPasswordFormat PasswordFormat
		{
			get
			{
				return wcfMembershipProxy.GetPasswordFormat();
			}
		}

		public override string PasswordStrengthRegularExpression
		{
			get
			{
				return wcfMembershipProxy.GetPasswordStrengthRegularExpression();
			}
		}

		public override bool RequiresQuestionAndAnswer
		{
			get
			{
				return wcfMembershipProxy.GetRequiresQuestionAndAnswer();
			}
		}

		public override bool RequiresUniqueEmail
		{
			get
			{
				return wcfMembershipProxy.GetRequiresUniqueEmail();
			}
		}

		public override string ResetPassword(string username, string answer)
		{
			return wcfMembershipProxy.ResetPassword(username, answer);
		}

		public override bool UnlockUser(string userName)
		{
			return wcfMembershipProxy.UnlockUser(userName);
		}

		public override void UpdateUser(MembershipUser user)
		{
			// Packs the caller's MembershipUser into the struct form the proxy sends, the reverse
			// of the mapping used by the GetUser overloads.
			MembershipUserStruct us = new MembershipUserStruct(user);			
			wcfMembershipProxy.UpdateUser(us);
		}

		public override bool ValidateUser(string username, string password)
		{
			return wcfMembershipProxy.ValidateUser(username, password);
		}
	}
}
