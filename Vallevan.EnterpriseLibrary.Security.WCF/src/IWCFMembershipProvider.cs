/*
 * Exposes the membership provider's operations as a WCF service contract, one operation for each
 * provider member. A WCF contract carries operations but not properties, so the provider's
 * read-only settings become Get methods and the application name becomes a Get/Set pair. Users
 * cross the wire as MembershipUserStruct, and results that MembershipProvider returns through out
 * parameters (create status, total record count) keep them here.
 */
using System.ServiceModel;
using System.Web.Security;

namespace Vallevan.EnterpriseLibrary.Security.WCF
{
	/// <summary>
	/// The membership service: the settings of the server's provider are read through Get methods,
	/// and users travel as MembershipUserStruct.
	/// </summary>
	[ServiceContract(Namespace = "http://www.tempuri.org/Security/ServiceContracts")]
	public interface IWCFMembershipProvider
	{
		[OperationContract]
		string GetApplicationName();
		/// <summary>
		/// Pairs with GetApplicationName above; together they stand in for the provider's
		/// read-write ApplicationName property.
		/// </summary>
		[OperationContract]
		void SetApplicationName(string appName);
		[OperationContract]
		bool ChangePassword(string username, string oldPassword, string newPassword);
		[OperationContract]
		bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer);
		/// <summary>
		/// The outcome of the create comes back in status. The returned struct is the empty one
		/// (UserName null) when no user was made, so callers should check status rather than the
		/// struct alone.
		/// </summary>
		[OperationContract]
		MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status);
		[OperationContract]
		bool DeleteUser(string username, bool deleteAllRelatedData);
		[OperationContract]
		bool GetEnablePasswordReset();
		[OperationContract]
		bool GetEnablePasswordRetrieval();
		/// <summary>
		/// Paged as in MembershipProvider: pageIndex counts from zero, and totalRecords gives the
		/// number of all matches, not just this page. For example, 45 matches with pageSize 20 and
		/// pageIndex 2 give 5 structs and a totalRecords of 45.
		/// </summary>
		[OperationContract]
		MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords);
		[OperationContract]
		MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords);
		[OperationContract]
		MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords);
		[OperationContract]
		int GetNumberOfUsersOnline();
		[OperationContract]
		string GetPassword(string username, string answer);
		[OperationContract]
		MembershipUserStruct GetUserByName(string username, bool userIsOnline);
		/// <summary>
		/// providerUserKey is typed object, so the key's runtime type must be one the service's
		/// serializer can carry.
		/// </summary>
		[OperationContract]
		MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline);
		[OperationContract]
		string GetUserNameByEmail(string email);
		[OperationContract]
		int GetMaxInvalidPasswordAttempts();
		[OperationContract]
		int GetMinRequiredNonAlphanumericCharacters();
		[OperationContract]
		int GetMinRequiredPasswordLength();
		[OperationContract]
		int GetPasswordAttemptWindow();
		[OperationContract]
		MembershipPasswordFormat GetPasswordFormat();
		[OperationContract]
		string GetPasswordStrengthRegularExpression();
		[OperationContract]
		bool GetRequiresQuestionAndAnswer();
		[OperationContract]
		bool GetRequiresUniqueEmail();
		[OperationContract]
		string ResetPassword(string username, string answer);
		[OperationContract]
		bool UnlockUser(string userName);
		[OperationContract]
		void UpdateUser(MembershipUserStruct user);
		[OperationContract]
		bool ValidateUser(string username, string password);
	}
}
