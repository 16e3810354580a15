/*
 * Forwards each membership call of the IWCFMembershipProvider contract over a WCF channel and
 * returns the service's reply unchanged. The class declares no constructor, so only ClientBase's
 * parameterless one exists; it takes the endpoint for the contract from system.serviceModel, which
 * must then hold exactly one. The proxy keeps no state except the channel. Every call, including
 * the Get settings, is one round trip. Once a call faults the channel, later calls on this
 * instance fail, so a new proxy is needed.
 */
using System.ServiceModel;
using System.Web.Security;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.WCF;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	/// <summary>
	/// Client of the membership service, through the client endpoint of its contract in
	/// system.serviceModel.
	/// </summary>
	public class WCFMembershipProviderProxy : ClientBase<IWCFMembershipProvider>, IWCFMembershipProvider
	{
		/// <summary>
		/// The proxy holds no copy of the name, so each read asks the service again, even right
		/// after SetApplicationName.
		/// </summary>
		public string GetApplicationName()
		{
			return Channel.GetApplicationName();
		}

		public void SetApplicationName(string appName)
		{
			Channel.SetApplicationName(appName);
		}

		public bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			return Channel.ChangePassword(username, oldPassword, newPassword);
		}

		public bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
		{
			return Channel.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
		}

		/// <summary>
		/// The return value and status both come from one reply message. If the call throws, status
		/// is never assigned by the caller.
		/// </summary>
		public MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
		{
			return Channel.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status);
		}

		public bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			return Channel.DeleteUser(username, deleteAllRelatedData);
		}

		public bool GetEnablePasswordReset()
		{
			return Channel.GetEnablePasswordReset();
		}

		public bool GetEnablePasswordRetrieval()
		{
			return Channel.GetEnablePasswordRetrieval();
		}

		/// <summary>
		/// totalRecords is whatever the service writes back; the proxy does not compare it with the
		/// length of the returned array or check pageIndex and pageSize.
		/// </summary>
		public MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return Channel.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords);
		}

		public MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return Channel.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords);
		}

		public MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			return Channel.GetAllUsers(pageIndex, pageSize, out totalRecords);
		}

		public int GetNumberOfUsersOnline()
		{
			return Channel.GetNumberOfUsersOnline();
		}

		public string GetPassword(string username, string answer)
		{
			return Channel.GetPassword(username, answer);
		}

		public MembershipUserStruct GetUserByName(string username, bool userIsOnline)
		{
			return Channel.GetUserByName(username, userIsOnline);
		}

		/// <summary>
		/// providerUserKey is typed object, so the WCF serializer must be able to carry its runtime
		/// type to the service.
		/// </summary>
		public MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline)
		{
			return Channel.GetUserByKey(providerUserKey, userIsOnline);
		}

		public string GetUserNameByEmail(string email)
		{
			return Channel.GetUserNameByEmail(email);
		}

		/// <summary>
		/// Password-policy getters like this one go to the service on every call; callers that read
		/// them often pay a round trip each time.
		/// </summary>
		public int GetMaxInvalidPasswordAttempts()
		{
			return Channel.GetMaxInvalidPasswordAttempts();
		}

		public int GetMinRequiredNonAlphanumericCharacters()
		{
			return Channel.GetMinRequiredNonAlphanumericCharacters();
		}

		public int GetMinRequiredPasswordLength()
		{
			return Channel.GetMinRequiredPasswordLength();
		}

		public int GetPasswordAttemptWindow()
		{
			return Channel.GetPasswordAttemptWindow();
		}

		public MembershipPasswordFormat GetPasswordFormat()
		{
			return Channel.GetPasswordFormat();
		}

		public string GetPasswordStrengthRegularExpression()
		{
			return Channel.GetPasswordStrengthRegularExpression();
		}

		public bool GetRequiresQuestionAndAnswer()
		{
			return Channel.GetRequiresQuestionAndAnswer();
		}

		public bool GetRequiresUniqueEmail()
		{
			return Channel.GetRequiresUniqueEmail();
		}

		public string ResetPassword(string username, string answer)
		{
			return Channel.ResetPassword(username, answer);
		}

		public bool UnlockUser(string userName)
		{
			return Channel.UnlockUser(userName);
		}

		/// <summary>
		/// No reply value returns, so an update fails only by the exception that the channel
		/// throws.
		/// </summary>
		public void UpdateUser(MembershipUserStruct user)
		{
			Channel.UpdateUser(user);
		}

		public bool ValidateUser(string username, string password)
		{
			return Channel.ValidateUser(username, password);
		}
	}
}
