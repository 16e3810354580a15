/*
 * Sends user updates and deletes to Membership. Insert does nothing, because new users go through
 * the CreateUserWorkItem that UserWorkWithController.Insert opens.
 */
using System.Web.Security;
using Vallevan.Practices.CompositeUI.Controllers;



namespace Vallevan.Security.UI
{
    public class UserController : SimpleController<MembershipUser>
    {
        #region Controller Implementation

        protected override void Insert(MembershipUser simpleType)
        {
        }

        protected override void Update(MembershipUser simpleType)
        {
            Membership.UpdateUser(simpleType);
        }

        protected override void Delete(MembershipUser simpleType)
        {

            // This overload also deletes the user's related membership data.
            Membership.DeleteUser(simpleType.UserName);
        }
        #endregion
    }
}
