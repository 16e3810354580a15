/*
 * Implements an ASP.NET membership provider whose user records live in typed UserDataSet rows,
 * loaded and saved through adapters from DataAdapterFactory. Initialize must run first: it reads
 * the provider settings from the config collection and builds m_Adapter, which password comparison
 * and user deletion rely on. Most operations load one user row by name, check or change it, and
 * save its DataSet with Update. Passwords and answers are turned into UTF-16 bytes and compared
 * through the Cryptographer's "HashProvider". Failed logins are counted in a static, lock-guarded
 * dictionary that locks an account once MaxInvalidPasswordAttempts is reached.
 */
using System;
using System.Data;
using System.Text;
using System.Configuration;
using System.Configuration.Provider;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.Configuration;
using System.Web.Management;
using System.Data.Common;
using System.Security.Cryptography;
using Vallevan;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
    public class VallevanDatabaseMembershipProvider : MembershipProvider
    {
        #region Private members

        /// <summary>
        /// Created at the end of Initialize. PasswordsMatch uses it for the Enterprise Library
        /// configuration context, and DeleteUser uses it to invalidate its cache, so neither works
        /// before Initialize has run.
        /// </summary>
        BusinessFrameworkAdapter m_Adapter;

        bool m_EnablePasswordReset;
        bool m_RequiresQuestionAndAnswer;
        bool m_RequiresUniqueEmail;
        int m_MaxInvalidPasswordAttempts;
        int m_PasswordAttemptWindow;
        int m_MinRequiredPasswordLength;
        int m_MinRequiredNonalphanumericCharacters;
        string m_PasswordStrengthRegularExpression;
        string m_AppName;
        string m_DataAdapterFactoryType;
        string m_ConnectionStringName;
        string m_EnterpriseLibraryConfigurationFile;

        #endregion

        #region MembershipProvider

        /// <summary>
        /// Initialize Provider
        /// </summary>
        /// <param name="name"></param>
        /// <param name="config"></param>
        public override void Initialize(string name, NameValueCollection config)
        {
            //
            // Initialize values from web.config.
            //

            if (config == null)
                throw new ArgumentNullException("config");

            // A null or empty provider name falls back to a fixed default before the base class
            // sees it.
            if (string.IsNullOrEmpty(name))
                name = "VallevanDatabaseMembershipProvider";

            if (string.IsNullOrEmpty(config["description"]))
            {
                // NameValueCollection.Add appends to an existing key rather than replacing it, so
                // the empty entry is removed first to leave a single description value.
                config.Remove("description");
                config.Add("description", "Vallevan Provider");
            }

            // Initialize the abstract base class.
            base.Initialize(name, config);

            m_EnablePasswordReset = SecUtility.GetBooleanValue(config, "enablePasswordReset", true);
            m_RequiresQuestionAndAnswer = SecUtility.GetBooleanValue(config, "requiresQuestionAndAnswer", true);
            m_RequiresUniqueEmail = SecUtility.GetBooleanValue(config, "requiresUniqueEmail", true);
            m_MaxInvalidPasswordAttempts = SecUtility.GetIntValue(config, "maxInvalidPasswordAttempts", 5, false, 0);
            m_PasswordAttemptWindow = SecUtility.GetIntValue(config, "passwordAttemptWindow", 10, false, 0);
            m_MinRequiredPasswordLength = SecUtility.GetIntValue(config, "minRequiredPasswordLength", 4, true, 128);
            m_MinRequiredNonalphanumericCharacters = SecUtility.GetIntValue(config, "minRequiredNonalphanumericCharacters", 0, true, 128);

            m_PasswordStrengthRegularExpression = config["passwordStrengthRegularExpression"];
            m_ConnectionStringName = config["connectionStringName"];
            m_EnterpriseLibraryConfigurationFile = config["enterpriseLibraryConfigurationFile"];
            m_DataAdapterFactoryType = config["dataAdapterFactoryType"];

            // A missing regular expression becomes String.Empty, so later code only has to test
            // Length, and a length of zero means no pattern check. A non-empty pattern is compiled
            // here only to reject invalid syntax at startup.
            if (m_PasswordStrengthRegularExpression != null)
            {
                m_PasswordStrengthRegularExpression = m_PasswordStrengthRegularExpression.Trim();

                if (m_PasswordStrengthRegularExpression.Length != 0)
                {
                    try
                    {
                        Regex regex = new Regex(m_PasswordStrengthRegularExpression);
                    }
                    catch (ArgumentException e)
                    {
                        // An invalid pattern is rethrown as ProviderException, with the Regex
                        // error as the inner exception.
                        throw new ProviderException(e.Message, e);
                    }
                }
            }
            else
            {
                m_PasswordStrengthRegularExpression = String.Empty;
            }

            // The two limits must agree. For example, a minimum length of 4 with 5 required
            // non-alphanumeric characters is rejected here.
            if (m_MinRequiredNonalphanumericCharacters > m_MinRequiredPasswordLength)
                throw new HttpException("MinRequiredNonalphanumericCharacters_can_not_be_more_than_MinRequiredPasswordLength");

            m_AppName = config["applicationName"];
            // With no applicationName setting, the default from SecUtility is used. The
            // 256-character limit is checked only here, not in the ApplicationName setter.
            if (string.IsNullOrEmpty(m_AppName))
                m_AppName = SecUtility.GetDefaultAppName();

            if (m_AppName.Length > 256)
            {
                throw new ProviderException("Provider_application_name_too_long");
            }

            m_Adapter = new BusinessFrameworkAdapter();
            // The factory type, connection string name and Enterprise Library file come straight
            // from config and may be null if the keys are absent. Handling them is up to
            // BusinessFrameworkAdapter.
            m_Adapter.Initialize(m_DataAdapterFactoryType, m_ConnectionStringName, m_EnterpriseLibraryConfigurationFile);
        }

        public override string ApplicationName
        {
            get { return m_AppName; }
            set { m_AppName = value; }
        }


        public override bool ChangePassword(String username, String oldPassword, String newPassword)
        {
            // GetUserByName throws ArgumentException for an unknown user, so an unknown name
            // surfaces as that exception, not as a false return.
            UserDataSet.UserRow row = GetUserByName(username);

            if (row != null)
            {
                // The length and regex rules are checked before the old password, so a weak new
                // password throws even when the old password is wrong. The non-alphanumeric count
                // used by ValidatePassword is not checked on this path.
                if (newPassword.Length < this.MinRequiredPasswordLength)
                    throw new ArgumentException("Password_too_short");

                if (PasswordStrengthRegularExpression.Length > 0)
                {
                    if (!Regex.IsMatch(newPassword, PasswordStrengthRegularExpression))
                        throw new ArgumentException("Password_does_not_match_regular_expression");
                }

                if (PasswordsMatch(GetPasswordBytes(oldPassword), row.UserPassword))
                {
                    // Subscribers to ValidatingPassword can veto the change. A cancel returns
                    // false and leaves the stored row unchanged.
                    ValidatePasswordEventArgs args = new ValidatePasswordEventArgs(username, newPassword, true);
                    OnValidatingPassword(args);
                    
                    if (args.Cancel)
                    {
                        return false;
                    }

                    row.UserPassword = GetPasswordBytes(newPassword);
                    row.UserLastPasswordChangedDate = DateTime.UtcNow;
                    Update(row);
                    return true;
                }
            }
            return false;
        }

        public override bool ChangePasswordQuestionAndAnswer(String username,
                 String password,
                 String newPasswordQuestion,
                 String newPasswordAnswer)
        {
            // Both the password check and the new question and answer must pass before anything is
            // written. Any failure returns false, but an unknown user throws from GetUserByName.
            UserDataSet.UserRow row = GetUserByName(username);

            if (row != null)
            {
                if (PasswordsMatch(GetPasswordBytes(password), row.UserPassword))
                {
                    // The question limit comes from the MaxLength of the typed table's question
                    // column, the same limit CreateUser uses.
                    if (ValidateAnswer(newPasswordAnswer) && ValidateQuestion(newPasswordQuestion, ((UserDataSet.UserDataTable)row.Table).UserPasswordQuestionColumn.MaxLength))
                    {
                        {
                            // The answer is lower-cased before encoding, as in CreateUser and
                            // ResetPassword, so answers compare without regard to case.
                            row.UserPasswordAnswer = GetPasswordBytes(newPasswordAnswer.ToLower());
                            row.UserPasswordQuestion = newPasswordQuestion;
                            Update(row);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override MembershipUser CreateUser(String username,
                                                  String password,
                                                  String email,
                                                  String passwordQuestion,
                                                  String passwordAnswer,
                                                  bool isApproved,
                                                  Object providerUserKey,
                                                  out MembershipCreateStatus status)
        {
            // A fresh DataSet supplies the column MaxLength limits for validation and then holds
            // the new row until it is saved.
            UserDataSet users = new UserDataSet();

            // The order of these checks decides which status the caller gets. For example, an
            // empty answer and an invalid password together give InvalidAnswer when question and
            // answer are required.
            if (!ValidateAnswer(passwordAnswer))
            {
                status = MembershipCreateStatus.InvalidAnswer;
                return null;
            }
            else if (!ValidateQuestion(passwordQuestion,  users.User.UserPasswordQuestionColumn.MaxLength))
            {
                status = MembershipCreateStatus.InvalidQuestion;
                return null;
            }
            else if (string.IsNullOrEmpty(username) || username.Length > users.User.UserNameColumn.MaxLength)
            {
                status = MembershipCreateStatus.InvalidUserName;
                return null;
            }
            else if (!ValidatePassword(username, password))
            {
                status = MembershipCreateStatus.InvalidPassword;
                return null;
            }

            UserDataSet.UserRow row = users.User.NewUserRow();
            row.UserName = username;
            row.UserPassword = GetPasswordBytes(password);
            row.UserEmail = email;
            // When no question or answer is required, a null question is stored as "" and a null
            // answer as an empty byte array, so the row never holds nulls for them.
            row.UserPasswordQuestion = (passwordQuestion == null) ? "" : passwordQuestion;
            row.UserPasswordAnswer = (passwordAnswer == null) ? new byte[] { } : GetPasswordBytes(passwordAnswer.ToLower());
            row.UserIsApproved = isApproved;
            row.UserCanLogin = true;
            row.UserLastActivityDate = DateTime.UtcNow;
            row.UserCreationDate = DateTime.UtcNow;
            // DateTime.MinValue marks a user who has never logged in or been locked out.
            row.UserLastLoginDate = DateTime.MinValue;
            row.UserLastLockoutDate = DateTime.MinValue;
            row.UserLastPasswordChangedDate = DateTime.UtcNow;
            users.User.AddUserRow(row);

            // Only Vallevan.Exception is turned into ProviderError with a trace warning. Any other
            // exception thrown while saving reaches the caller.
            try
            {
                Update(row);
            }
            catch (Vallevan.Exception ex)
            {
                status = MembershipCreateStatus.ProviderError;
                Trace.TraceWarning(ex.Message);

                return null;
            }

            status = MembershipCreateStatus.Success;

            return GetMembershipUserFromUser(row);
        }

        /// <summary>
        /// Only applies when RequiresQuestionAndAnswer is set. The question must then be non-empty,
        /// and its trimmed length must fit maxLength. For example, "  abc  " with a maxLength of 3
        /// passes, because the trimmed text has 3 characters.
        /// </summary>
        bool ValidateQuestion(String passwordQuestion, int maxLength)
        {
            if (RequiresQuestionAndAnswer)
            {
                if (!string.IsNullOrEmpty(passwordQuestion))
                {
                    if (passwordQuestion.Trim().Length <= maxLength)
                        return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a null or empty answer only when question and answer are required. Otherwise any
        /// value, null included, passes.
        /// </summary>
        bool ValidateAnswer(string passwordAnswer)
        {
            if (string.IsNullOrEmpty(passwordAnswer) && RequiresQuestionAndAnswer)
            {
                return false;
            }
            return true;
        }

        public override bool DeleteUser(String username, bool deleteAllRelatedData)
        {
            // Loads the user through the user-roles adapter, then deletes the first matching User
            // row and saves that DataSet. Returns false when no row matches the name.
            UserRolesDataSet ds = new UserRolesDataSet();
            IUserRolesDataAdapter adapter = DataAdapterFactory.GetUserRolesDataAdapter();
            adapter.FillByUserName(ds, username);
            if (ds.User.Rows.Count > 0)
            {
                ds.User[0].Delete();
                adapter.Update(ds);
                // After a successful delete, the adapter's cache is invalidated.
                m_Adapter.InvalidateCache();
                return true;
            }

            return false;
        }

        public override MembershipUserCollection FindUsersByEmail(String emailToMatch,
                                                                  int pageIndex,
                                                                  int pageSize,
                                                                  out int totalRecords)
        {
            UserDataSet users = new UserDataSet();
            // The same prefixed pattern is passed to both FillPage and GetRecordCount, so the page
            // and the total are computed from one filter.
            emailToMatch = "%" + emailToMatch;
            // Get the page of data
            IGetUsersByEmailDataAdapter adapter = DataAdapterFactory.GetGetUsersByEmailDataAdapter();
            adapter.FillPage(users, emailToMatch, GetStartRow(pageIndex, pageSize), pageSize);
            // Get the count
            totalRecords = adapter.GetRecordCount(emailToMatch);
            // Get the MembershipUser collection
            return GetMembershipUserCollection(users);
        }

        public override MembershipUserCollection FindUsersByName(String usernameToMatch,
                                                                 int pageIndex,
                                                                 int pageSize,
                                                                 out int totalRecords)
        {
            // A null name skips the query entirely and returns an empty collection with
            // totalRecords set to 0.
            UserDataSet users = new UserDataSet();
            // Get the page of data
            if (usernameToMatch != null)
            {
                IGetUsersByNameDataAdapter adapter = DataAdapterFactory.GetGetUsersByNameDataAdapter();
                adapter.FillPage(users, usernameToMatch, GetStartRow(pageIndex, pageSize), pageSize);
                // Get the count
                totalRecords = adapter.GetRecordCount(usernameToMatch);
            }
            else
            {
                totalRecords = 0;
            }

            // Get the MembershipUser collection
            return GetMembershipUserCollection(users);
        }
        /// <summary>
        /// Zero-based offset of the first row in a page. For example, pageIndex 2 and pageSize 10
        /// give 20, the start of the third page.
        /// </summary>
        int GetStartRow(int pageIndex, int pageSize)
        {
            // Get the zero based index of the first row of data to copy
            return pageIndex * pageSize;
        }
        /// <summary>
        /// Counts characters that are neither letters nor digits, using char.IsLetterOrDigit on
        /// each position. For example, "pa$s!1" gives 2.
        /// </summary>
        int GetNonAlphanumericCharacterCount(string value)
        {
            int i = 0;
            for (int j = 0; j < value.Length; j++)
            {
                if (!char.IsLetterOrDigit(value, j)) i++;
            }
            return i;
        }
        /// <summary>
        /// Applies the rules in this order: minimum length, non-alphanumeric count, optional regex,
        /// then the ValidatingPassword event. The first failure returns false. For example, with
        /// length 4 and 1 symbol required, "abcd" fails the count check.
        /// </summary>
        bool ValidatePassword(String username, String password)
        {
            if (password.Length < this.MinRequiredPasswordLength)
                return false;
            if (GetNonAlphanumericCharacterCount(password) < this.MinRequiredNonAlphanumericCharacters)
                return false;
            if (PasswordStrengthRegularExpression.Length > 0)
            {
                if (!Regex.IsMatch(password, PasswordStrengthRegularExpression))
                    return false;
            }

            ValidatePasswordEventArgs args = new ValidatePasswordEventArgs(username, password, true);
            OnValidatingPassword(args);

            return !args.Cancel;
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex,
                                                             int pageSize,
                                                             out int totalRecords)
        {
            // Pages over all users with the same offset arithmetic as the Find methods. The total
            // comes from a separate count query.
            UserDataSet users = new UserDataSet();
            // Get the page of data
            IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
            adapter.FillPage(users, GetStartRow(pageIndex, pageSize), pageSize);
            // Get the count
            totalRecords = adapter.GetRecordCount();
            // Get the MembershipUser collection
            return GetMembershipUserCollection(users);
        }
        /// <summary>
        /// Converts each row into a MembershipUser in table order.
        /// </summary>
        MembershipUserCollection GetMembershipUserCollection(UserDataSet ds)
        {
            MembershipUserCollection users = new MembershipUserCollection();
            foreach (UserDataSet.UserRow row in ds.User.Rows)
            {
                users.Add(GetMembershipUserFromUser(row));
            }

            return users;
        }

        public override int GetNumberOfUsersOnline()
        {
            IGetOnlineUsersDataAdapter adapter = DataAdapterFactory.GetGetOnlineUsersDataAdapter();
            // The cutoff is now minus UserIsOnlineTimeWindow minutes, in UTC to match the stored
            // activity dates. For example, a window of 15 counts users whose activity the adapter
            // finds after the time 15 minutes ago.
            return adapter.GetRecordCount(DateTime.UtcNow.AddMinutes(-Membership.UserIsOnlineTimeWindow));
        }

        public override string GetPassword(String username, string answer)
        {
            // EnablePasswordRetrieval always returns false, so this method always throws
            // NotSupportedException at this check.
            if (!EnablePasswordRetrieval)
            {
                throw new NotSupportedException("Membership_PasswordRetrieval_not_supported");
            }

            if (PasswordFormat == MembershipPasswordFormat.Hashed)
            {
                throw new ProviderException();
            }

            UserDataSet.UserRow row = GetUserByName(username);

            if (row == null)
            {
                throw new ProviderException();
            }

            if (!row.UserCanLogin)
            {
                throw new MembershipPasswordException();
            }

            if (!RequiresQuestionAndAnswer || PasswordsMatch(GetPasswordBytes(answer), row.UserPasswordAnswer))
            {
                return Encoding.Unicode.GetString(row.UserPassword);
            }

            throw new MembershipPasswordException();
        }

        public override MembershipUser GetUser(String username, bool userIsOnline)
        {
            // Unlike the other lookups, this one uses the nullable variant, so an unknown name
            // returns null rather than throwing.
            UserDataSet.UserRow row = GetUserByNameNullable(username);
            return GetUser(row, userIsOnline);
        }

        public override MembershipUser GetUser(Object providerUserKey, bool userIsOnline)
        {
            // Only Int32 keys are looked up by id. A key of any other type returns null without a
            // query.
            if (providerUserKey is Int32)
            {
                UserDataSet.UserRow row = GetUserById((int)providerUserKey);
                return GetUser(row, userIsOnline);
            }
            return null;
        }

        /// <summary>
        /// Shared by both GetUser overloads. When userIsOnline is true, the last activity time is
        /// stamped in UTC and saved before the user is built.
        /// </summary>
        public MembershipUser GetUser(UserDataSet.UserRow row, bool userIsOnline)
        {
            if (row != null)
            {
                if (userIsOnline)
                {
                    row.UserLastActivityDate = DateTime.UtcNow;
                    Update(row);
                }
                return GetMembershipUserFromUser(row);
            }
            return null;
        }

        public override string GetUserNameByEmail(String email)
        {
            UserDataSet users = new UserDataSet();
            IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
            // If several rows match the email, only the first row's name is returned. No match
            // gives String.Empty, not null.
            adapter.FillByUserEmail(users, email);
            if (users.User.Rows.Count > 0)
            {
                return users.User[0].UserName;
            }
            return String.Empty;
        }

        public override string ResetPassword(String username, string answer)
        {
            // Checks run in this order: the user exists, the lower-cased answer matches when
            // required, reset is enabled, and the account can log in. Each failure throws before
            // any change is made.
            UserDataSet.UserRow row = GetUserByName(username);

            if (row == null)
            {
                throw new ProviderException();
            }

            if (RequiresQuestionAndAnswer && !PasswordsMatch(GetPasswordBytes(answer.ToLower()), row.UserPasswordAnswer))
            {
                throw new MembershipPasswordException();
            }

            if (!EnablePasswordReset)
            {
                throw new NotSupportedException();
            }

            if (!row.UserCanLogin)
            {
                throw new MembershipPasswordException();
            }

            // The generated password uses the configured minimum length and non-alphanumeric
            // count. It still goes through the ValidatingPassword event, and a cancel throws
            // MembershipPasswordException.
            string newPassword = Membership.GeneratePassword(MinRequiredPasswordLength, MinRequiredNonAlphanumericCharacters);
            ValidatePasswordEventArgs args = new ValidatePasswordEventArgs(username, newPassword, true);
            OnValidatingPassword(args);

            if (args.Cancel)
            {
                throw new MembershipPasswordException();
            }

            row.UserPassword = GetPasswordBytes(newPassword);
            row.UserLastPasswordChangedDate = DateTime.UtcNow;

            Update(row);

            // The new plain-text password is returned to the caller. Only its encoded bytes are
            // written to the row.
            return newPassword;
        }


        public override bool UnlockUser(string userName)
        {
            // GetUserByName throws for an unknown name, so any user that is found ends up with
            // login re-enabled and true returned. The failed-attempt entry for the user was
            // already cleared when the lockout happened.
            UserDataSet.UserRow row = GetUserByName(userName);

            row.UserCanLogin = true;

            Update(row);

            return true;
        }

        public override void UpdateUser(MembershipUser user)
        {
            // Looks up the row by the MembershipUser's name and copies its editable fields back.
            // IsLockedOut maps to the inverse of UserCanLogin, the reverse of
            // GetMembershipUserFromUser.
            UserDataSet.UserRow row = GetUserByName(user.UserName);

            row.UserCanLogin = !user.IsLockedOut;
            row.UserComment = user.Comment;
            row.UserCreationDate = user.CreationDate;
            row.UserEmail = user.Email;
            row.UserIsApproved = user.IsApproved;
            row.UserLastActivityDate = user.LastActivityDate;
            row.UserLastLockoutDate = user.LastLockoutDate;
            row.UserLastLoginDate = user.LastLoginDate;
            row.UserLastPasswordChangedDate = user.LastPasswordChangedDate;
            row.UserName = user.UserName;
            row.UserPasswordQuestion = user.PasswordQuestion;
            Update(row);
        }

        public override bool ValidateUser(String username, String password)
        {
            // Validation updates the login and activity dates and counts failed attempts, so
            // calling it has side effects on the stored row.
            return UserPasswordMatch(password, username, true, true);
        }
        #endregion

        #region Properties

        public override int MaxInvalidPasswordAttempts
        {
            get { return m_MaxInvalidPasswordAttempts; }
        }

        public override int MinRequiredNonAlphanumericCharacters
        {
            get { return m_MinRequiredNonalphanumericCharacters; }
        }

        public override int MinRequiredPasswordLength
        {
            get { return m_MinRequiredPasswordLength; }
        }

        public override int PasswordAttemptWindow
        {
            get { return m_PasswordAttemptWindow; }
        }

        public override bool EnablePasswordReset
        {
            get { return m_EnablePasswordReset; }
        }

        /// <summary>
        /// Retrieval is fixed off and the format fixed to Hashed. Config has no effect on these two
        /// properties.
        /// </summary>
        public override bool EnablePasswordRetrieval
        {
            get { return false; }
        }

        public override MembershipPasswordFormat PasswordFormat
        {
            get { return MembershipPasswordFormat.Hashed; }
        }

        public override String PasswordStrengthRegularExpression
        {
            get { return m_PasswordStrengthRegularExpression; }
        }

        public override bool RequiresQuestionAndAnswer
        {
            get { return m_RequiresQuestionAndAnswer; }
        }

        public override bool RequiresUniqueEmail
        {
            get { return m_RequiresUniqueEmail; }
        }

        #endregion

        #region Data Helpers

        /// <summary>
        /// UserCanLogin is reported as the inverse, IsLockedOut. The creation, login, activity and
        /// password-change dates are converted from stored UTC to local time, and the lockout date
        /// is passed through as read.
        /// </summary>
        private MembershipUser GetMembershipUserFromUser(UserDataSet.UserRow row)
        {
            return new MembershipUser(Name,
                                   row.UserName,
                                   row.UserId,
                                   row.UserEmail,
                                   row.UserPasswordQuestion,
                                   ((row.IsUserCommentNull()) ? "" : row.UserComment),
                                   row.UserIsApproved,
                                   !row.UserCanLogin,
                                   row.UserCreationDate.ToLocalTime(),
                                   row.UserLastLoginDate.ToLocalTime(),
                                   row.UserLastActivityDate.ToLocalTime(),
                                   row.UserLastPasswordChangedDate.ToLocalTime(),
                                   row.UserLastLockoutDate);
        }

        /// <summary>
        /// Saves the whole DataSet that owns the row through the user adapter. For a row added in
        /// CreateUser, this is where it is inserted.
        /// </summary>
        void Update(UserDataSet.UserRow row)
        {
            DataAdapterFactory.GetUserDataAdapter().Update(row.Table.DataSet);
        }

        /// <summary>
        /// Throwing wrapper over GetUserByNameNullable. Callers that need null for a missing user
        /// use the nullable version.
        /// </summary>
        internal static UserDataSet.UserRow GetUserByName(string userName)
        {
            UserDataSet.UserRow row = GetUserByNameNullable(userName);

            if (null == row)
            {
                throw new ArgumentException(string.Format("User {0} not found", userName));
            }

            return row;
        }

        /// <summary>
        /// Each call fills a new DataSet, so a returned row is detached from any earlier lookup.
        /// When several rows match, only the first is used.
        /// </summary>
        internal static UserDataSet.UserRow GetUserByNameNullable(string userName)
        {
            UserDataSet ds = new UserDataSet();

            IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
            adapter.FillByUserName(ds, userName);

            if (ds.User.Rows.Count > 0)
            {
                return ds.User[0];
            }

            return null;
        }

        internal static UserDataSet.UserRow GetUserById(int userId)
        {
            UserDataSet ds = new UserDataSet();

            IUserDataAdapter adapter = DataAdapterFactory.GetUserDataAdapter();
            adapter.FillByUserId(ds, userId);

            if (ds.User.Rows.Count > 0)
            {
                return ds.User[0];
            }

            return null;
        }

        bool UserPasswordMatch(string enteredPassword, string userName, bool updateLastLoginActivityDate, bool failIfNotApproved)
        {
            return UserPasswordMatch(GetPasswordBytes(enteredPassword), userName, updateLastLoginActivityDate, failIfNotApproved);
        }


        /// <summary>
        /// Locked-out users, and unapproved users when failIfNotApproved is set, get false without
        /// a comparison or an attempt count. Otherwise the dates are stamped and saved before the
        /// password is compared, so they change even when the password is wrong.
        /// </summary>
        bool UserPasswordMatch(byte[] enteredPassword, string userName, bool updateLastLoginActivityDate, bool failIfNotApproved)
        {
            bool isPasswordCorrect = false;

            UserDataSet ds = new UserDataSet();
            DataAdapterFactory.GetUserDataAdapter().FillByUserName(ds, userName);

            if (ds.User.Count > 0)
            {
                UserDataSet.UserRow row = ds.User[0];

                if (row.UserCanLogin)
                {
                    if (((row.UserIsApproved) || (failIfNotApproved == false)))
                    {

                        if (updateLastLoginActivityDate)
                        {
                            row.UserLastActivityDate = DateTime.UtcNow;
                            row.UserLastLoginDate = DateTime.UtcNow;
                            Update(row);
                        }
                        
                        isPasswordCorrect = PasswordsMatch(enteredPassword, row.UserPassword);
                        // Every comparison made here feeds the lockout counter. A success clears
                        // it and a failure may lock the account.
                        TrackPasswordAttempt(row, isPasswordCorrect);
                    }
                }
            }

            return isPasswordCorrect;
        }

        bool PasswordsMatch(string enteredPassword, string userPassword)
        {
            return PasswordsMatch(GetPasswordBytes(enteredPassword), GetPasswordBytes(userPassword));
        }

        /// <summary>
        /// A null stored value is treated as a mismatch without calling the Cryptographer.
        /// Otherwise the comparison runs through the "HashProvider" entry of the adapter's
        /// Enterprise Library configuration.
        /// </summary>
        bool PasswordsMatch(byte[] enteredPassword, byte[] userPassword)
        {
            bool passwordMatches = false;

            if (userPassword != null)
            {
                passwordMatches = Vallevan.EnterpriseLibrary.Security.Configuration.Cryptography.Cryptographer.CompareHash("HashProvider", enteredPassword, userPassword, m_Adapter.GetConnectedDataAdapterFactory().EnterpriseLibraryConfigurationContext);
            }

            return passwordMatches;

        }

        /// <summary>
        /// UTF-16 bytes from Encoding.Unicode. Every stored password and answer, and every value
        /// compared against them, goes through this same encoding.
        /// </summary>
        private byte[] GetPasswordBytes(String password)
        {
            return Encoding.Unicode.GetBytes(password);
        }

        /// <summary>
        /// Per-user failed-login state shared by all provider instances in the process. Keys are
        /// user names compared case-insensitively. Key holds the failure count, and Value holds the
        /// UTC start of the attempt window.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<int, DateTime>> s_FailedAttempts = new Dictionary<string, KeyValuePair<int, DateTime>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The lock makes the read, increment and write one step across concurrent logins. The
        /// state lives only in memory, so it starts empty after a process restart.
        /// </summary>
        private void TrackPasswordAttempt(UserDataSet.UserRow row, bool succeeded)
        {
            lock (s_FailedAttempts)
            {
                if (succeeded)
                {
                    s_FailedAttempts.Remove(row.UserName);
                    return;
                }

                DateTime now = DateTime.UtcNow;
                int count = 1;
                DateTime windowStart = now;
                KeyValuePair<int, DateTime> entry;
                // The window runs from the first failure and does not slide. For example, with a
                // 10-minute window, failures at minute 0 and minute 9 count 2, but a failure at
                // minute 11 starts over at 1.
                if (s_FailedAttempts.TryGetValue(row.UserName, out entry) && now <= entry.Value.AddMinutes(PasswordAttemptWindow))
                {
                    count = entry.Key + 1;
                    windowStart = entry.Value;
                }

                // When the limit is reached, the user is locked out and the entry is dropped. For
                // example, with a limit of 5, the fifth failure inside one window sets
                // UserCanLogin to false and saves the lockout time. A limit of 0 or 1 locks out on
                // the first failure.
                if (count >= MaxInvalidPasswordAttempts)
                {
                    s_FailedAttempts.Remove(row.UserName);
                    row.UserCanLogin = false;
                    row.UserLastLockoutDate = now;
                    Update(row);
                }
                else
                {
                    s_FailedAttempts[row.UserName] = new KeyValuePair<int, DateTime>(count, windowStart);
                }
            }
        }


        #endregion
    }
}
