/*
 * Exposes the application's configured ASP.NET membership provider as a SOAP web service, so
 * remote clients can manage users and check their passwords. The constructor takes the provider
 * from Membership.Provider, and each web method passes its arguments unchanged to it and returns
 * its answer. Provider settings that are properties on MembershipProvider appear here as Get
 * methods, because web methods expose operations, not properties. User objects cross the wire as
 * MembershipUserStruct values: results are wrapped on the way out, and UpdateUser rebuilds a
 * MembershipUser on the way in. RemoteMembershipProviderWSE offers the same operations under the
 * same XML namespace, with a WSE 3.0 policy applied.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Services.Protocols;
using Vallevan.EnterpriseLibrary.Security;


namespace Vallevan.Security.RemoteProvidersServer
{
    [WebService(Namespace = LocalNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class RemoteMembershipProvider : System.Web.Services.WebService
    {
        /// <summary>
        /// Protected so the WSE subclass's attribute can reuse it, which keeps both endpoints in
        /// one XML namespace.
        /// </summary>
        protected const string LocalNamespace = "Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider";
        /// <summary>
        /// Set once in the constructor, and every web method delegates to it.
        /// </summary>
        protected MembershipProvider m_InnerProvider;

        /// <summary>
        /// ASP.NET creates a new service instance for each request, so the provider is looked up on
        /// every call. It is the shared default instance from configuration.
        /// </summary>
        public RemoteMembershipProvider()
        {
            this.m_InnerProvider = Membership.Provider;
        }

        #region MembershipUsers Members

        [WebMethod]
        public string GetApplicationName()
        {
            return this.m_InnerProvider.ApplicationName;
        }

        [WebMethod]
        public void SetApplicationName(string value)
        {
            // The provider instance is shared by the whole application, so the name set here
            // applies to every later call that uses it, remote or local, until it is set again.
            this.m_InnerProvider.ApplicationName = value;
        }

        [WebMethod]
        public bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            return this.m_InnerProvider.ChangePassword(username, oldPassword, newPassword);
        }

        [WebMethod]
        public bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            return this.m_InnerProvider.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
        }

        [WebMethod]
        public MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out System.Web.Security.MembershipCreateStatus status)
        {
            // The status out parameter goes back to the client as part of the SOAP response. When
            // creation fails, the inner provider reports the reason through it.
            return new MembershipUserStruct(this.m_InnerProvider.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status));
        }

        [WebMethod]
        public bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            return this.m_InnerProvider.DeleteUser(username, deleteAllRelatedData);
        }

        [WebMethod]
        public bool GetEnablePasswordReset()
        {
            return this.m_InnerProvider.EnablePasswordReset;
        }

        [WebMethod]
        public bool GetEnablePasswordRetrieval()
        {
            return this.m_InnerProvider.EnablePasswordRetrieval;
        }

        [WebMethod]
        public MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            // pageIndex is zero-based. totalRecords counts every match, not just this page. For
            // example, with 25 matches, pageIndex 2 and pageSize 10 return at most 5 users, and
            // totalRecords is 25.
            return MembershipUserStructHelper.GetMembershipUserStructArray(this.m_InnerProvider.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords));
        }

        [WebMethod]
        public MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            return MembershipUserStructHelper.GetMembershipUserStructArray(this.m_InnerProvider.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords));
        }

        [WebMethod]
        public MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            return MembershipUserStructHelper.GetMembershipUserStructArray(this.m_InnerProvider.GetAllUsers(pageIndex, pageSize, out totalRecords));
        }

        [WebMethod]
        public int GetNumberOfUsersOnline()
        {
            return this.m_InnerProvider.GetNumberOfUsersOnline();
        }

        [WebMethod]
        public string GetPassword(string username, string answer)
        {
            return this.m_InnerProvider.GetPassword(username, answer);
        }

        [WebMethod]
        public MembershipUserStruct GetUserByName(string username, bool userIsOnline)
        {
            // ASMX web methods need distinct names, so the two MembershipProvider.GetUser
            // overloads appear as GetUserByName and GetUserByKey.
            return new MembershipUserStruct(this.m_InnerProvider.GetUser(username, userIsOnline));
        }

        [WebMethod]
        public MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline)
        {
            // providerUserKey arrives as an object, so after deserialization its type must match
            // the key type the inner provider expects.
            return new MembershipUserStruct(this.m_InnerProvider.GetUser(providerUserKey, userIsOnline));
        }

        [WebMethod]
        public string GetUserNameByEmail(string email)
        {
            return this.m_InnerProvider.GetUserNameByEmail(email);
        }

        [WebMethod]
        public int GetMaxInvalidPasswordAttempts()
        {
            return this.m_InnerProvider.MaxInvalidPasswordAttempts;
        }

        [WebMethod]
        public int GetMinRequiredNonAlphanumericCharacters()
        {
            return this.m_InnerProvider.MinRequiredNonAlphanumericCharacters;
        }

        [WebMethod]
        public int GetMinRequiredPasswordLength()
        {
            return this.m_InnerProvider.MinRequiredPasswordLength;
        }
        
        [WebMethod]
        public int GetPasswordAttemptWindow()
        {
            return this.m_InnerProvider.PasswordAttemptWindow;
        }

        [WebMethod]
        public MembershipPasswordFormat GetPasswordFormat()
        {
            return this.m_InnerProvider.PasswordFormat;
        }
        
        [WebMethod]
        public string GetPasswordStrengthRegularExpression()
        {
            return this.m_InnerProvider.PasswordStrengthRegularExpression;
        }

        [WebMethod]
        public bool GetRequiresQuestionAndAnswer()
        {
            return this.m_InnerProvider.RequiresQuestionAndAnswer;
        }

        [WebMethod]
        public bool GetRequiresUniqueEmail()
        {
            return this.m_InnerProvider.RequiresUniqueEmail;
        }

        [WebMethod]
        public string ResetPassword(string username, string answer)
        {
            return this.m_InnerProvider.ResetPassword(username, answer);
        }

        [WebMethod]
        public bool UnlockUser(string userName)
        {
            return this.m_InnerProvider.UnlockUser(userName);
        }

        [WebMethod]
        public void UpdateUser(MembershipUserStruct user)
        {
            // Rebuilds a MembershipUser from the transported fields, in the order the
            // MembershipUser constructor takes them. The provider name from the struct is passed
            // on, so it must name a membership provider that is configured on this server.
            this.m_InnerProvider.UpdateUser(new MembershipUser(user.ProviderName, user.UserName, user.ProviderUserKey, user.Email,
                        user.PasswordQuestion, user.Comment, user.IsApproved, user.IsLockedOut, user.CreationDate, user.LastLoginDate,
                        user.LastActivityDate, user.LastPasswordChangedDate, user.LastLockoutDate));
        }

        [WebMethod]
        public bool ValidateUser(string username, string password)
        {
            // Returns false for an unknown user or a wrong password. The inner provider may also
            // count a failure toward lockout, using MaxInvalidPasswordAttempts and
            // PasswordAttemptWindow.
            return this.m_InnerProvider.ValidateUser(username, password);
        }

        #endregion MembershipUsers Members

    }

    /// <summary>
    /// Declares no methods of its own and inherits every web method of the base class. Its messages
    /// are handled under the WSE 3.0 policy named ServerPolicy in configuration.
    /// </summary>
    [WebService(Namespace = RemoteMembershipProvider.LocalNamespace)]
    [Microsoft.Web.Services3.Policy("ServerPolicy")]
    public class RemoteMembershipProviderWSE : RemoteMembershipProvider
    {

        /// <summary>
        /// Adds nothing, so the base constructor still picks up Membership.Provider.
        /// </summary>
        public RemoteMembershipProviderWSE()
            : base()
        {
          
        }
    }

}
