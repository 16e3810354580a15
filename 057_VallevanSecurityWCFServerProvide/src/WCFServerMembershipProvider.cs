using System.ServiceModel;
using System.Web.Security;
using System.ServiceModel.Description;

using Vallevan.EnterpriseLibrary.Security.WCF;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.WCFServerProvider
{
	/// <summary>
	/// WCF service that forwards every membership contract call to the application's configured
	/// ASP.NET membership provider. Name and Namespace set how the service is described in its
	/// metadata, so clients generated from it depend on both.
	/// </summary>
	[ServiceBehavior(Name = "WCFServerMembershipProvider", Namespace = "http://www.tempuri.org/Security/ServiceContracts")]
	public class WCFServerMembershipProvider : IWCFMembershipProvider
	{
		protected MembershipProvider m_InnerProvider = null;

		#region Constructor

		/// <summary>
		/// WCF's default instance creation needs this public parameterless constructor. The
		/// provider is resolved later, on first use.
		/// </summary>
		public WCFServerMembershipProvider()
		{
		}

		#endregion 


		#region Methods
		
		public MembershipProvider InnerProvider
		{
			get
			{
				// The provider is resolved on first access rather than in the constructor. A value
				// put into m_InnerProvider beforehand, for instance by a subclass, is kept, and
				// Membership.Provider is then never read.
				if(m_InnerProvider == null)
				{
					m_InnerProvider = Membership.Provider; 
				}
				return m_InnerProvider;
			}
		}

		#region Properties

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public string GetApplicationName()
		{
			return InnerProvider.ApplicationName;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="appName"></param>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public void SetApplicationName(string appName)
		{
			// Membership.Provider is one instance for the whole application domain. A name set
			// here applies to every later call, from any client, that goes through that provider.
			InnerProvider.ApplicationName = appName;
		}

		#endregion Properties


		#region Public Methods

		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="oldPassword"></param>
		/// <param name="newPassword"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			return InnerProvider.ChangePassword(username, oldPassword, newPassword);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="newPasswordQuestion"></param>
		/// <param name="newPasswordAnswer"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
		{
			return InnerProvider.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="email"></param>
		/// <param name="passwordQuestion"></param>
		/// <param name="passwordAnswer"></param>
		/// <param name="isApproved"></param>
		/// <param name="providerUserKey"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
		{
			// On failure the provider reports the reason in status and returns null instead of a
			// user. That null is handed to the MembershipUserStruct constructor unchanged.
			return new MembershipUserStruct(InnerProvider.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="deleteAllRelatedData"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			return InnerProvider.DeleteUser(username, deleteAllRelatedData);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool GetEnablePasswordReset()
		{
			return InnerProvider.EnablePasswordReset;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool GetEnablePasswordRetrieval()
		{
			return InnerProvider.EnablePasswordRetrieval;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="emailToMatch"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			// pageIndex is zero-based, and totalRecords counts all matches rather than just this
			// page. With 45 matches and pageSize 20, pageIndex 2 returns 5 users and totalRecords
			// is 45.
			return MembershipUserStructHelper.GetMembershipUserStructArray(InnerProvider.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="usernameToMatch"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return MembershipUserStructHelper.GetMembershipUserStructArray(InnerProvider.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			return MembershipUserStructHelper.GetMembershipUserStructArray(InnerProvider.GetAllUsers(pageIndex, pageSize, out totalRecords));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public int GetNumberOfUsersOnline()
		{
			return InnerProvider.GetNumberOfUsersOnline();
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="answer"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public string GetPassword(string username, string answer)
		{
			// Whether this works depends on GetEnablePasswordRetrieval and GetPasswordFormat. A
			// hashed password cannot be turned back into the original.
			return InnerProvider.GetPassword(username, answer);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="userIsOnline"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct GetUserByName(string username, bool userIsOnline)
		{
			// With userIsOnline true, the provider also records activity for the user, which
			// counts toward GetNumberOfUsersOnline. When no user matches, the provider returns
			// null and the struct is built from that null.
			return new MembershipUserStruct(InnerProvider.GetUser(username, userIsOnline));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="providerUserKey"></param>
		/// <param name="userIsOnline"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline)
		{
			return new MembershipUserStruct(InnerProvider.GetUser(providerUserKey, userIsOnline));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public string GetUserNameByEmail(string email)
		{
			return InnerProvider.GetUserNameByEmail(email);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public int GetMaxInvalidPasswordAttempts()
		{
			return InnerProvider.MaxInvalidPasswordAttempts;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public int GetMinRequiredNonAlphanumericCharacters()
		{
			return InnerProvider.MinRequiredNonAlphanumericCharacters;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public int GetMinRequiredPasswordLength()
		{
			return InnerProvider.MinRequiredPasswordLength;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public int GetPasswordAttemptWindow()
		{
			return InnerProvider.PasswordAttemptWindow;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public MembershipPasswordFormat GetPasswordFormat()
		{
			return InnerProvider.PasswordFormat;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public string GetPasswordStrengthRegularExpression()
		{
			return InnerProvider.PasswordStrengthRegularExpression;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool GetRequiresQuestionAndAnswer()
		{	
			return InnerProvider.RequiresQuestionAndAnswer;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool GetRequiresUniqueEmail()
		{
			return InnerProvider.RequiresUniqueEmail;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="answer"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public string ResetPassword(string username, string answer)
		{
			return InnerProvider.ResetPassword(username, answer);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool UnlockUser(string userName)
		{
			return InnerProvider.UnlockUser(userName);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="user"></param>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public void UpdateUser(MembershipUserStruct user)
		{
			// Arguments follow the MembershipUser constructor order. ProviderName must name a
			// provider registered in Membership.Providers, otherwise the constructor throws before
			// anything reaches the provider.
			MembershipUser mUser=new MembershipUser(user.ProviderName, user.UserName, user.ProviderUserKey, user.Email, user.PasswordQuestion, user.Comment, user.IsApproved, user.IsLockedOut, user.CreationDate, user.LastLoginDate, user.LastActivityDate, user.LastPasswordChangedDate, user.LastLockoutDate);
			InnerProvider.UpdateUser(mUser);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.MembershipProvider"/>
		public bool ValidateUser(string username, string password)
		{
			// A wrong password yields false. Repeated failures within GetPasswordAttemptWindow can
			// lock the user out after GetMaxInvalidPasswordAttempts; UnlockUser reverses that.
			return InnerProvider.ValidateUser(username, password);
		}

		#endregion Public Methods
		#endregion
	}
}
