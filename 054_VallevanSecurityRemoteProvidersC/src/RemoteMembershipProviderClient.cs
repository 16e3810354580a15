namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	using System.Web.Security;
	using System.Collections.Specialized;
	
	using Microsoft.Web.Services3;
	using Microsoft.Web.Services3.Design;
	
	using Vallevan.EnterpriseLibrary.Security;

	/// <summary>
	/// RemoteMembershipProviderClient
	/// </summary>
	public class RemoteMembershipProviderClient : MembershipProvider
	{

		#region Private Members
		
		private IRemoteMembershipProviderProxy m_InnerProvider;
		private int m_authenticationProviderType;
		private string m_windowsAuthenticationMethod;
		private string m_baseUrl = "";

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoteMembershipProviderClient"/> class.
		/// </summary>
		public RemoteMembershipProviderClient() 
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoteMembershipProviderClient"/> class.
		/// </summary>
		/// <param name="innerProvider">The inner provider.</param>
		public RemoteMembershipProviderClient(IRemoteMembershipProviderProxy innerProvider)
		{
			// A proxy supplied here is used as given. The lazy construction, and the address from
			// the "baseUrl" setting, never apply to it.
			this.InnerProvider = innerProvider;
		}

		/// <summary>
		/// Initializes the specified provider.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="config">The config.</param>
		public override void Initialize(string name, NameValueCollection config)
		{
			// The base call comes first so that the provider name is set before the settings are
			// read. The base implementation throws if the provider is initialized twice.
			base.Initialize (name, config);

			// int.Parse throws when "AuthenticationProviderType" is missing or not an integer, so
			// that setting is required. The other two settings may be absent and are then stored
			// as null.
			this.m_authenticationProviderType = int.Parse(config["AuthenticationProviderType"]);
			this.m_baseUrl = config["baseUrl"];
			this.m_windowsAuthenticationMethod = config["WindowsAuthenticationMethod"];
		}

		#region Proxy Initialization
		/// <summary>
		/// Every member goes through this property rather than the field, so the proxy exists
		/// before the first remote call whichever constructor was used.
		/// </summary>
		private IRemoteMembershipProviderProxy InnerProvider 
		{
			get
			{
				// If the provider has not already been initialized
				// then initialize it.  Proxies do not serialize
				// well when left in an uninitialized state.
				if(this.m_InnerProvider == null)
				{
					// The proxy is built from whatever settings the fields hold at first access.
					// If this runs before Initialize, it gets the defaults (0, null and the empty
					// address). Once built, it is kept, so later changes to the settings do not
					// reach it.
					this.m_InnerProvider = new RemoteMembershipProviderProxyWse(this.m_authenticationProviderType, this.m_windowsAuthenticationMethod);
					// The address is set right after construction so that no call can go out on a
					// proxy without it.
					this.m_InnerProvider.Url = this.m_baseUrl;
				}
				return this.m_InnerProvider;
			}
			set
			{
				this.m_InnerProvider = value;
			}
		}
		#endregion

		#region Datamember Properties		

		/// <summary>
		/// ApplicationName
		/// </summary>
		public override string ApplicationName
		{
			get
			{
				// No value is cached, so every read or write of this property, and of the settings
				// below, is a separate call to the service.
				return (this.InnerProvider.GetApplicationName());
			}
			set
			{
				this.InnerProvider.SetApplicationName(value);
			}
		}

		/// <summary>
		/// EnablePasswordReset
		/// </summary>
		public override bool EnablePasswordReset
		{
			get { return this.InnerProvider.GetEnablePasswordReset(); }
		}

		/// <summary>
		/// EnablePasswordRetrieval
		/// </summary>
		public override bool EnablePasswordRetrieval
		{
			get { return this.InnerProvider.GetEnablePasswordRetrieval(); }
		}

		/// <summary>
		/// MaxInvalidPasswordAttempts
		/// </summary>
		public override int MaxInvalidPasswordAttempts
		{
			get { return this.InnerProvider.GetMaxInvalidPasswordAttempts(); }
		}

		/// <summary>
		/// MinRequiredNonAlphanumericCharacters
		/// </summary>
		public override int MinRequiredNonAlphanumericCharacters
		{
			get { return this.InnerProvider.GetMinRequiredNonAlphanumericCharacters(); }
		}

		/// <summary>
		/// MinRequiredPasswordLength
		/// </summary>
		public override int MinRequiredPasswordLength
		{
			get { return this.InnerProvider.GetMinRequiredPasswordLength(); }
		}

		/// <summary>
		/// PasswordAttemptWindow
		/// </summary>
		public override int PasswordAttemptWindow
		{
			get { return this.InnerProvider.GetPasswordAttemptWindow(); }
		}

		/// <summary>
		/// PasswordFormat
		/// </summary>
		public override MembershipPasswordFormat PasswordFormat
		{
			get { return this.InnerProvider.GetPasswordFormat(); }
		}

		/// <summary>
		/// PasswordStrengthRegularExpression
		/// </summary>
		public override string PasswordStrengthRegularExpression
		{
			get { return this.InnerProvider.GetPasswordStrengthRegularExpression(); }
		}

		/// <summary>
		/// RequiresQuestionAndAnswer
		/// </summary>
		public override bool RequiresQuestionAndAnswer
		{
			get { return this.InnerProvider.GetRequiresQuestionAndAnswer(); }
		}

		/// <summary>
		/// RequiresUniqueEmail
		/// </summary>
		public override bool RequiresUniqueEmail
		{
			get { return this.InnerProvider.GetRequiresUniqueEmail(); }
		}

		#endregion

		#region Member Methods

		/// <summary>
		/// ChangePassword
		/// </summary>
		/// <param name="username"></param>
		/// <param name="oldPassword"></param>
		/// <param name="newPassword"></param>
		/// <returns></returns>
		public override bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			return (this.InnerProvider.ChangePassword(username, oldPassword, newPassword));
		}


		/// <summary>
		/// ChangePasswordQuestionAndAnswer
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="newPasswordQuestion"></param>
		/// <param name="newPasswordAnswer"></param>
		/// <returns></returns>
		public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
		{
			return this.InnerProvider.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
		}


		/// <summary>
		/// CreateUser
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
		public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
		{
			MembershipUserStruct newUser = this.InnerProvider.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status);
			// Where the provider refused the user, the service sends the empty struct, with no
			// UserName. Null is returned for it, and the status holds what the remote call reported.
			if(newUser.UserName == null)
			{
				return null;
			}
			// The user is wrapped under this provider's Name, so its ProviderName points back to
			// this provider for later calls such as UpdateUser.
			return (new RemoteMembershipUser(newUser, this.Name));
		}


		/// <summary>
		/// DeleteUser
		/// </summary>
		/// <param name="username"></param>
		/// <param name="deleteAllRelatedData"></param>
		/// <returns></returns>
		public override bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			return this.InnerProvider.DeleteUser(username, deleteAllRelatedData);
		}


		/// <summary>
		/// FindUsersByEmail
		/// </summary>
		/// <param name="emailToMatch"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			// totalRecords is filled in by the remote call. The page returned is converted to a
			// collection tagged with this provider's Name.
			return (RemoteMembershipUser.GetRemoteMembershipUserCollection(this.Name, this.InnerProvider.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords)));
		}


		/// <summary>
		/// FindUsersByName
		/// </summary>
		/// <param name="usernameToMatch"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			return (RemoteMembershipUser.GetRemoteMembershipUserCollection(this.Name, this.InnerProvider.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords)));
		}


		/// <summary>
		/// GetAllUsers
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <param name="totalRecords"></param>
		/// <returns></returns>
		public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			return (RemoteMembershipUser.GetRemoteMembershipUserCollection(this.Name, this.InnerProvider.GetAllUsers(pageIndex, pageSize, out totalRecords)));
		}

		private MembershipUserCollection GetMembershipUserCollection(MembershipUser[] array)
		{
			MembershipUserCollection result = new MembershipUserCollection();
			foreach(MembershipUser user in array)
			{
				result.Add(user);
			}
			return result;
		}


		/// <summary>
		/// GetNumberOfUsersOnline
		/// </summary>
		/// <returns></returns>
		public override int GetNumberOfUsersOnline()
		{
			return this.InnerProvider.GetNumberOfUsersOnline();
		}


		/// <summary>
		/// GetPassword
		/// </summary>
		/// <param name="username"></param>
		/// <param name="answer"></param>
		/// <returns></returns>
		public override string GetPassword(string username, string answer)
		{
			return this.InnerProvider.GetPassword(username, answer);
		}


		/// <summary>
		/// GetUserByName
		/// </summary>
		/// <param name="username"></param>
		/// <param name="userIsOnline"></param>
		/// <returns></returns>
		public override MembershipUser GetUser(string username, bool userIsOnline)
		{
			// The user is looked up by name and wrapped under this provider's Name.
			MembershipUserStruct user = this.InnerProvider.GetUserByName(username, userIsOnline);
			return user.UserName == null ? null : new RemoteMembershipUser(user, this.Name);
		}


		/// <summary>
		/// GetUserByKey
		/// </summary>
		/// <param name="providerUserKey"></param>
		/// <param name="userIsOnline"></param>
		/// <returns></returns>
		public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
		{
			// The key is passed through to the service unchanged.
			MembershipUserStruct user = this.InnerProvider.GetUserByKey(providerUserKey, userIsOnline);
			return user.UserName == null ? null : new RemoteMembershipUser(user, this.Name);
		}


		/// <summary>
		/// GetUserNameByEmail
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		public override string GetUserNameByEmail(string email)
		{
			return this.InnerProvider.GetUserNameByEmail(email);

		}

		
		/// <summary>
		/// ResetPassword
		/// </summary>
		/// <param name="username"></param>
		/// <param name="answer"></param>
		/// <returns></returns>
		public override string ResetPassword(string username, string answer)
		{
			return this.InnerProvider.ResetPassword(username, answer);
		}


		/// <summary>
		/// UnlockUser
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public override bool UnlockUser(string userName)
		{
			return this.InnerProvider.UnlockUser(userName);
		}
	

		/// <summary>
		/// UpdateUser
		/// </summary>
		/// <param name="user"></param>
		public override void UpdateUser(MembershipUser user)
		{
			// Only these fields are sent, in the order the MembershipUserStruct constructor
			// expects. No password or password answer goes with the update. User must not be null,
			// because its members are read directly.
			this.InnerProvider.UpdateUser(new MembershipUserStruct(user.ProviderName,
				user.UserName,
				user.ProviderUserKey,
				user.Email,
				user.PasswordQuestion,
				user.Comment,
				user.IsApproved,
				user.IsLockedOut,
				user.CreationDate,
				user.LastLoginDate,
				user.LastActivityDate,
				user.LastPasswordChangedDate,
				user.LastLockoutDate));
		}

		/// <summary>
		/// ValidateUser
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public override bool ValidateUser(string username, string password)
		{
			// The result comes entirely from the service. Nothing about the credentials is checked
			// or recorded here.
			return this.InnerProvider.ValidateUser(username, password);
		}

		#endregion
	}
}
