/*
 * Builds MembershipUser objects under a provider name the caller chooses, either from an existing
 * MembershipUser or from a MembershipUserStruct. It also wraps whole arrays of either kind into a
 * MembershipUserCollection. The membership client uses the static helpers to turn server results
 * into collections.
 */
using System;

using System.Web.Security;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient {
	public class RemoteMembershipUser : MembershipUser {
		/// <summary>
		/// Copies every property of innerMembershipUser into the base constructor and replaces only
		/// the provider name.
		/// </summary>
		public RemoteMembershipUser(MembershipUser innerMembershipUser, String providerName) 
			: base(providerName, 
			innerMembershipUser.UserName, 
			innerMembershipUser.ProviderUserKey, 
			innerMembershipUser.Email, 
			innerMembershipUser.PasswordQuestion, 
			innerMembershipUser.Comment, 
			innerMembershipUser.IsApproved, 
			innerMembershipUser.IsLockedOut, 
			innerMembershipUser.CreationDate, 
			innerMembershipUser.LastLoginDate, 
			innerMembershipUser.LastActivityDate, 
			innerMembershipUser.LastPasswordChangedDate, 
			innerMembershipUser.LastLockoutDate) {

		}

		public RemoteMembershipUser(MembershipUserStruct userStruct, String providerName)
			: base(providerName,
			userStruct.UserName,
			userStruct.ProviderUserKey,
			userStruct.Email,
			userStruct.PasswordQuestion,
			userStruct.Comment,
			userStruct.IsApproved,
			userStruct.IsLockedOut,
			userStruct.CreationDate,
			userStruct.LastLoginDate,
			userStruct.LastActivityDate,
			userStruct.LastPasswordChangedDate,
			userStruct.LastLockoutDate) {

		}

		public RemoteMembershipUser() : base() {

		}

		/// <summary>
		/// Each element becomes a new RemoteMembershipUser, added in array order; an empty array
		/// gives an empty collection.
		/// </summary>
		public static MembershipUserCollection GetRemoteMembershipUserCollection(String providerName, MembershipUser[] users) {
			MembershipUserCollection collection = new MembershipUserCollection();
			foreach(MembershipUser user in users) {
				collection.Add(new RemoteMembershipUser(user, providerName));
			}
			return collection;
		}

		/// <summary>
		/// Works like the overload above, but copies each struct field by field through the struct
		/// constructor.
		/// </summary>
		public static MembershipUserCollection GetRemoteMembershipUserCollection(String providerName, MembershipUserStruct[] users) {
			MembershipUserCollection collection = new MembershipUserCollection();
			foreach (MembershipUserStruct user in users) {
				collection.Add(new RemoteMembershipUser(user, providerName));
			}
			return collection;
		}
	}
}
