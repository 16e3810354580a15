/*
 * Declares the membership operations a Remoting server exposes, following the members of the
 * ASP.NET MembershipProvider. Users are passed as MembershipUserStruct values, and provider
 * settings are read through Get methods instead of properties.
 */
using System.Web.Security;

namespace Vallevan.EnterpriseLibrary.Security.Remoting
{
	/// <summary>
	/// The membership provider of the Remoting server: users travel as MembershipUserStruct.
	/// </summary>
	public interface IRemotingServerMembershipProvider
	{
		string ApplicationName { get; set; }
		bool ChangePassword(string username, string oldPassword, string newPassword);
		bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer);
		/// <summary>
		/// status reports the MembershipCreateStatus outcome of the create attempt.
		/// </summary>
		MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status);
		bool DeleteUser(string username, bool deleteAllRelatedData);
		bool GetEnablePasswordReset();
		bool GetEnablePasswordRetrieval();
		/// <summary>
		/// These lookups are paged as in MembershipProvider. pageIndex and pageSize choose the
		/// page, and totalRecords gives the number of all matches, not just the matches on this
		/// page.
		/// </summary>
		MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords);
		MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords);
		MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords);
		int GetNumberOfUsersOnline();
		string GetPassword(string username, string answer);
		MembershipUserStruct GetUserByName(string username, bool userIsOnline);
		/// <summary>
		/// The key is typed as object, so its actual type depends on the implementing provider.
		/// </summary>
		MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline);
		string GetUserNameByEmail(string email);
		int GetMaxInvalidPasswordAttempts();
		int GetMinRequiredNonAlphanumericCharacters();
		int GetMinRequiredPasswordLength();
		int GetPasswordAttemptWindow();
		/// <summary>
		/// Returns the System.Web.Security value that says how passwords are stored: Clear, Hashed
		/// or Encrypted.
		/// </summary>
		MembershipPasswordFormat GetPasswordFormat();
		string GetPasswordStrengthRegularExpression();
		bool GetRequiresQuestionAndAnswer();
		bool GetRequiresUniqueEmail();
		string ResetPassword(string username, string answer);
		bool UnlockUser(string userName);
		void UpdateUser(MembershipUserStruct user);
		bool ValidateUser(string username, string password);
	}
}
