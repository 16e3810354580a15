/*
 * Declares one AsyncCompletedEventArgs subclass per membership call, so a completion handler can
 * be typed to its call. Each class only passes the error, the cancellation flag and the caller's
 * state to the base class and adds no member. A handler therefore reads Error, Cancelled and
 * UserState. Error is null when the call finished without failure.
 */
using System;
using System.ComponentModel;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	// The results of the asynchronous calls that CompletedEventHandlers.cs names.
	public class ChangePasswordCompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// userState returns unchanged as UserState, so a caller that starts several ChangePassword
		/// calls at once tells their completions apart by the object it passed when it started each
		/// one.
		/// </summary>
		public ChangePasswordCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class ChangePasswordQuestionAndAnswerCompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// cancelled is true only when the call was cancelled before it finished; a handler should
		/// check it and Error before it acts on the outcome.
		/// </summary>
		public ChangePasswordQuestionAndAnswerCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class CreateUserCompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// A result property added to a class like this one would, by the AsyncCompletedEventArgs
		/// pattern, call the protected RaiseExceptionIfCancelled first. That call throws when Error
		/// is set or Cancelled is true, so no value comes back from a failed or cancelled call.
		/// </summary>
		public CreateUserCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class DeleteUserCompletedEventArgs : AsyncCompletedEventArgs
	{
		public DeleteUserCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// The two find classes differ only by type; a handler subscribed to the wrong completion event
	/// would not be detected at compile time if it takes the base class.
	/// </summary>
	public class FindUsersByEmailCompletedEventArgs : AsyncCompletedEventArgs
	{
		public FindUsersByEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class FindUsersByNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		public FindUsersByNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// A paged call's completion carries no page information here; the caller keeps pageIndex and
	/// pageSize itself, for example in userState.
	/// </summary>
	public class GetAllUsersCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetAllUsersCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// Error holds the exception raised by the call, which a handler can examine or rethrow.
	/// </summary>
	public class GetApplicationNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetApplicationNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetEnablePasswordResetCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetEnablePasswordResetCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetEnablePasswordRetrievalCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetEnablePasswordRetrievalCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetMaxInvalidPasswordAttemptsCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetMaxInvalidPasswordAttemptsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetMinRequiredNonAlphanumericCharactersCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetMinRequiredNonAlphanumericCharactersCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetMinRequiredPasswordLengthCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetMinRequiredPasswordLengthCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// Each Get settings completion, like this one, is raised once per call; starting the call
	/// again raises another event with new arguments.
	/// </summary>
	public class GetNumberOfUsersOnlineCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetNumberOfUsersOnlineCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetPasswordAttemptWindowCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetPasswordAttemptWindowCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// The base class stores the three values at construction and exposes them read-only, so
	/// handlers cannot change them.
	/// </summary>
	public class GetPasswordCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetPasswordCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetPasswordFormatCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetPasswordFormatCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetPasswordStrengthRegularExpressionCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetPasswordStrengthRegularExpressionCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetRequiresQuestionAndAnswerCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetRequiresQuestionAndAnswerCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetRequiresUniqueEmailCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetRequiresUniqueEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// Two lookups of the same user, one by key and one by name, complete through different
	/// argument types even when they reach the same account.
	/// </summary>
	public class GetUserByKeyCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetUserByKeyCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetUserByNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetUserByNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class GetUserNameByEmailCompletedEventArgs : AsyncCompletedEventArgs
	{
		public GetUserNameByEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// A null Error and a false Cancelled together mean the reset call finished without failure.
	/// </summary>
	public class ResetPasswordCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ResetPasswordCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	public class UnlockUserCompletedEventArgs : AsyncCompletedEventArgs
	{
		public UnlockUserCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}

	/// <summary>
	/// Only the outcome of the call is carried here; whether the credentials were accepted is not a
	/// member of this class.
	/// </summary>
	public class ValidateUserCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ValidateUserCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) {}
	}
}
