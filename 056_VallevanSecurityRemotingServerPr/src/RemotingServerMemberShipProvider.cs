/*
 * Exposes the ASP.NET membership provider to callers outside this application domain. Because the
 * class derives from MarshalByRefObject, callers hold a proxy and every call runs here on the
 * server side. Each method forwards directly to InnerProvider, which defaults to the configured
 * Membership.Provider and is looked up on first use. MembershipUser results are wrapped as
 * MembershipUserStruct values, with arrays built by MembershipUserStructHelper, before they are
 * returned. UpdateUser turns an incoming struct back into a MembershipUser. The only state kept is
 * the cached inner provider.
 */
using System;
using System.Web.Security;
using System.Security.Permissions;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Remoting;

namespace Vallevan.Security.RemotingServerProvider
{
	public class RemotingServerMembershipProvider: MarshalByRefObject, IRemotingServerMembershipProvider
	{
        /// <summary>
        /// Protected so a subclass can assign a different provider before the first call; once it
        /// is non-null, InnerProvider keeps using it and never replaces it.
        /// </summary>
        protected MembershipProvider m_InnerProvider;
        public MembershipProvider InnerProvider
        {
            get
            {
                if (m_InnerProvider == null)
                {
                    // Resolved lazily on first access rather than in a constructor, so the
                    // membership configuration is read only when a method is actually invoked.
                    m_InnerProvider = Membership.Provider;
                }
                return m_InnerProvider;
            }
        }        

        public string ApplicationName
        {
            get { return InnerProvider.ApplicationName; }
            // When the inner provider is the shared Membership.Provider instance, this setter
            // changes the application name for every later user of that provider in this process,
            // not only for this caller.
            set { InnerProvider.ApplicationName = value; }
        }

        public bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            return InnerProvider.ChangePassword(username,
                oldPassword,
                newPassword);
        }

        public bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            return InnerProvider.ChangePasswordQuestionAndAnswer(username, password, newPasswordQuestion, newPasswordAnswer);
        }

        public MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // Under the MembershipProvider contract the inner call returns null unless status
            // comes back as Success, and that value is wrapped exactly as returned.
            return new MembershipUserStruct(InnerProvider.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status));
        }

        public bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            return InnerProvider.DeleteUser(username, deleteAllRelatedData);
        }

        /// <summary>
        /// This and the other Get methods below read the inner provider's property on every call;
        /// no setting is cached here.
        /// </summary>
        public bool GetEnablePasswordReset()
        {
            return InnerProvider.EnablePasswordReset;
        }

        public bool GetEnablePasswordRetrieval()
        {
            return InnerProvider.EnablePasswordRetrieval;
        }

        /// <summary>
        /// pageIndex is zero-based under the MembershipProvider contract, so pageIndex 2 with
        /// pageSize 10 asks for matches 21 to 30, while totalRecords receives the count of all
        /// matches rather than the size of this page.
        /// </summary>
        public MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            return MembershipUserStructHelper
                .GetMembershipUserStructArray(InnerProvider.FindUsersByEmail(emailToMatch, pageIndex, pageSize, out totalRecords));
        }

        public MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            return MembershipUserStructHelper
                .GetMembershipUserStructArray(InnerProvider.FindUsersByName(usernameToMatch, pageIndex, pageSize, out totalRecords));
        }

        public MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            return MembershipUserStructHelper
                .GetMembershipUserStructArray(InnerProvider.GetAllUsers(pageIndex, pageSize, out totalRecords));
        }

        public int GetNumberOfUsersOnline()
        {
            return InnerProvider.GetNumberOfUsersOnline();
        }

        public string GetPassword(string username, string answer)
        {
            return InnerProvider.GetPassword(username, answer);
        }

        public MembershipUserStruct GetUserByName(string username, bool userIsOnline)
        {
            // GetUser returns null for an unknown name, and that null is passed straight into the
            // MembershipUserStruct constructor.
            return new MembershipUserStruct(InnerProvider.GetUser(username, userIsOnline));
        }

        public MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline)
        {
            return new MembershipUserStruct(InnerProvider.GetUser(providerUserKey, userIsOnline));
        }

        public string GetUserNameByEmail(string email)
        {
            return InnerProvider.GetUserNameByEmail(email);
        }

        public int GetMaxInvalidPasswordAttempts()
        {
            return InnerProvider.MaxInvalidPasswordAttempts;
        }

        public int GetMinRequiredNonAlphanumericCharacters()
        {
            return InnerProvider.MinRequiredNonAlphanumericCharacters;
        }

        public int GetMinRequiredPasswordLength()
        {
            return InnerProvider.MinRequiredPasswordLength;
        }

        public int GetPasswordAttemptWindow()
        {
            return InnerProvider.PasswordAttemptWindow;
        }

        public MembershipPasswordFormat GetPasswordFormat()
        {
            return InnerProvider.PasswordFormat;
        }

        public string GetPasswordStrengthRegularExpression()
        {
            return InnerProvider.PasswordStrengthRegularExpression;
        }

        public bool GetRequiresQuestionAndAnswer()
        {
            return InnerProvider.RequiresQuestionAndAnswer;
        }

        public bool GetRequiresUniqueEmail()
        {
            return InnerProvider.RequiresUniqueEmail;
        }

        public string ResetPassword(string username, string answer)
        {
            return InnerProvider.ResetPassword(username, answer);
        }

        public bool UnlockUser(string userName)
        {
            return InnerProvider.UnlockUser(userName);
        }

        public void UpdateUser(MembershipUserStruct user)
        {
            // The MembershipUser constructor takes its arguments in exactly this order, so
            // swapping two arguments of the same type, such as the DateTime fields, would still
            // compile but would store the wrong values.
            InnerProvider.UpdateUser(new MembershipUser(user.ProviderName, 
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

        public bool ValidateUser(string username, string password)
        {
            return InnerProvider.ValidateUser(username, password);
        }
    }
}
