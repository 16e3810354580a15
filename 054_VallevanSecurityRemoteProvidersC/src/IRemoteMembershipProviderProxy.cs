/*
 * Declares the operations a client needs to call a remote membership service, plus the endpoint
 * and authentication settings an implementation exposes. User data crosses the boundary as
 * MembershipUserStruct values rather than MembershipUser objects. Provider settings are fetched
 * through separate Get methods instead of properties.
 */
using Vallevan.EnterpriseLibrary.Security;
using System.Web.Security;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
    public interface IRemoteMembershipProviderProxy
	{
        //Proxy properties
        string Url { get; set; }

        /// <summary>
        /// None of the remote operations below take credentials, so authentication has to come from
        /// these settings or from the implementation.
        /// </summary>
        bool UseDefaultCredentials { get; set; }
		
		int AuthenticationProviderType { get; set; }

		string WindowsAuthenticationMethod { get; set; }

		//Remote proxy methods
		string GetApplicationName();

		void SetApplicationName(string value);

		bool ChangePassword(string username, string oldPassword, string newPassword);

		bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer);

		/// <summary>
		/// The creation outcome is reported through status, separately from the returned user
		/// struct.
		/// </summary>
		MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status);

		bool DeleteUser(string username, bool deleteAllRelatedData);

		bool GetEnablePasswordReset();

		bool GetEnablePasswordRetrieval();

		/// <summary>
		/// The paged queries take a page index and a page size, and they report the total match
		/// count through totalRecords, apart from the returned page.
		/// </summary>
		MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords);
		
		MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords);

		MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords);

		int GetNumberOfUsersOnline();

		string GetPassword(string username, string answer);

		MembershipUserStruct GetUserByName(string username, bool userIsOnline);

		MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline);

		string GetUserNameByEmail(string email);

		int GetMaxInvalidPasswordAttempts();

		int GetMinRequiredNonAlphanumericCharacters();

		int GetMinRequiredPasswordLength();

		int GetPasswordAttemptWindow();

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
