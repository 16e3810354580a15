/*
 * Lists membership users page by page and keeps the loaded users in State["WorkWithList"] and the
 * provider's total count in State["UsersTotalRows"]. Searches filter by user name first and by
 * email second. Inserting users and editing a user's roles each open a separate work item. Unlock
 * and password reset delegate to the MembershipUser.
 */
using System;
using System.Web.Security;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.UI
{
    public class UserWorkWithController : SimpleWorkWithController<MembershipUser>
    {
        protected override ISimpleUserControl SmartPart
        {
            get
            {
                return new ModifyUserControl();
            }
        }

        protected override MembershipUser CreateInstance()
        {
            // Users cannot be built here. Insert is overridden to open CreateUserWorkItem instead.
            throw new InvalidOperationException("Cannot create a Membership user instance");
        }

        public void WorkWithUserRoles(MembershipUser user)
        {
            UserRoleWorkItems userRoleWorkItem;
            userRoleWorkItem = WorkItem.Items.AddNew<UserRoleWorkItems>();
            userRoleWorkItem.Show(user, VallevanMode.Update);
            WorkItem.Activate();
        }

        public override void Insert()
        {
            CreateUserWorkItem workItem = WorkItem.Items.AddNew<CreateUserWorkItem>();
            workItem.Show(VallevanMode.Update);
            WorkItem.Activate();
        }


        /// <summary>
        /// Loads the first page of 60 users with no filter and stores the total count.
        /// </summary>
        public void Fill()
        {
            int totalUserRows = 0;
            AddUsersToState(0, 60, "", "", out totalUserRows);
            TotalRows = totalUserRows;
        }

        #region Provider Calls        

        /// <summary>
        /// A non-blank userName wins over userEmail, and both strings must be non-null for Trim.
        /// The page index uses integer division: startRow 90 with pageSize 60 gives index 1, so
        /// users 60–119 come back, not from 90. pageSize must be non-zero whenever startRow is.
        /// </summary>
        public MembershipUserCollection GetUsers(int startRow, int pageSize,
            string userName, string userEmail,
            out int totalRows)
        {
            MembershipUserCollection userCollection;
            int pageIndex = 0;
            if (startRow != 0)
            {
                // The provider calls take a page index: with startRow 60 and pageSize 60 the index
                // is 1.
                pageIndex = startRow / pageSize;
            }
            if (userName.Trim() != string.Empty)
            {
                userCollection = Membership.Provider.FindUsersByName(userName, pageIndex, pageSize, out totalRows);
            }
            else if (userEmail.Trim() != string.Empty)
            {
                userCollection = Membership.Provider.FindUsersByEmail(userEmail, pageIndex, pageSize, out totalRows);
            }
             else
            {
                userCollection = Membership.Provider.GetAllUsers(pageIndex, pageSize, out totalRows);
            }
            return userCollection;
        }

        public MembershipUserCollection AddUsersToState(
            int startRow, int pageSize,
            string userName, string userEmail,
            out int totalRows)
        {
            // Creates the collection on first use. Later calls append to it and never clear it.
            if (Data == null)
                Data = new MembershipUserCollection();

            foreach (MembershipUser user in GetUsers(startRow, pageSize, userName, userEmail, out totalRows))
            {
                Data.Add(user);
            }

            return Data;
        }

        public int TotalRows
        {
            // Unboxes the stored count, so it is meant to be read after Fill or the setter has
            // stored it.
            get { return (int)State["UsersTotalRows"]; }
            set { State["UsersTotalRows"] = value; }
        }

        public MembershipUserCollection Data
        {
            get { return (MembershipUserCollection)State["WorkWithList"]; }
            set { State["WorkWithList"] = value; }
        }

        public bool Unlock(MembershipUser membershipUser)
        {
            // Returns the provider's result of the unlock attempt.
            return membershipUser.UnlockUser();
        }

        /// <summary>
        /// Returns the new password the provider made.
        /// </summary>
        public string ResetPassword(MembershipUser membershipUser)
        {
            return membershipUser.ResetPassword();
        }
        #endregion
    }
}
