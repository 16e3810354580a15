/*
 * Flattens a MembershipUser into public fields so it can be serialized and sent across a process
 * boundary. The copying constructor turns a null user into the default struct. The helper class
 * converts a whole MembershipUserCollection, one struct per user, in the order the collection
 * enumerates.
 */
using System;
using System.Web.Security;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// The values of a MembershipUser, in a form the remote transports can carry.
	/// </summary>
	[Serializable]
	public struct MembershipUserStruct
	{
		public string ProviderName;
		public string UserName;
		/// <summary>
		/// Holds whatever key type the provider uses. Because the struct is [Serializable], binary
		/// serialization also needs that key's runtime type to be serializable.
		/// </summary>
		public object ProviderUserKey;
		public string Email;
		public string PasswordQuestion;
		public string Comment;
		public bool IsApproved;
		public bool IsLockedOut;
		public DateTime CreationDate;
		public DateTime LastLoginDate;
		public DateTime LastActivityDate;
		public DateTime LastPasswordChangedDate;
		public DateTime LastLockoutDate;

		public MembershipUserStruct(string providerName, string userName, object providerUserKey, string email,
			string passwordQuestion, string comment, bool isApproved, bool isLockedOut, DateTime creationDate,
			DateTime lastLoginDate, DateTime lastActivityDate, DateTime lastPasswordChangedDate, DateTime lastLockoutDate)
		{
			ProviderName = providerName;
			UserName = userName;
			ProviderUserKey = providerUserKey;
			Email = email;
			PasswordQuestion = passwordQuestion;
			Comment = comment;
			IsApproved = isApproved;
			IsLockedOut = isLockedOut;
			CreationDate = creationDate;
			LastLoginDate = lastLoginDate;
			LastActivityDate = lastActivityDate;
			LastPasswordChangedDate = lastPasswordChangedDate;
			LastLockoutDate = lastLockoutDate;
		}

		/// <summary>
		/// No user (none found, or a CreateUser the provider refused) gives the empty struct, whose
		/// UserName is null; the clients answer null for it.
		/// </summary>
		public MembershipUserStruct(MembershipUser user)
			: this()
		{
			// The this() initializer zeroes every field first, so when user is null the struct
			// stays all-default: null strings, false flags and DateTime.MinValue dates.
			if (user != null)
				this = new MembershipUserStruct(user.ProviderName, user.UserName, user.ProviderUserKey, user.Email, user.PasswordQuestion,
					user.Comment, user.IsApproved, user.IsLockedOut, user.CreationDate, user.LastLoginDate,
					user.LastActivityDate, user.LastPasswordChangedDate, user.LastLockoutDate);
		}
	}

	public class MembershipUserStructHelper
	{
		public static MembershipUserStruct[] GetMembershipUserStructArray(MembershipUserCollection users)
		{
			// The array is sized from users.Count, so users must not be null. An empty collection
			// gives a zero-length array, never null.
			MembershipUserStruct[] ret = new MembershipUserStruct[users.Count];
			int i = 0;
			foreach (MembershipUser user in users)
			{
				// The index advances once per enumerated user, so the array fills in collection
				// order with no gaps.
				ret[i++] = new MembershipUserStruct(user);
			}
			return ret;
		}
	}
}
