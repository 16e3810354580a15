using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void ChangePasswordQuestionAndAnswerCompletedEventHandler(object sender, ChangePasswordQuestionAndAnswerCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void CreateUserCompletedEventHandler(object sender, CreateUserCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void DeleteUserCompletedEventHandler(object sender, DeleteUserCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void FindUsersByEmailCompletedEventHandler(object sender, FindUsersByEmailCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void FindUsersByNameCompletedEventHandler(object sender, FindUsersByNameCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetAllUsersCompletedEventHandler(object sender, GetAllUsersCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetApplicationNameCompletedEventHandler(object sender, GetApplicationNameCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetEnablePasswordResetCompletedEventHandler(object sender, GetEnablePasswordResetCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetEnablePasswordRetrievalCompletedEventHandler(object sender, GetEnablePasswordRetrievalCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetMaxInvalidPasswordAttemptsCompletedEventHandler(object sender, GetMaxInvalidPasswordAttemptsCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetMinRequiredNonAlphanumericCharactersCompletedEventHandler(object sender, GetMinRequiredNonAlphanumericCharactersCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetMinRequiredPasswordLengthCompletedEventHandler(object sender, GetMinRequiredPasswordLengthCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetNumberOfUsersOnlineCompletedEventHandler(object sender, GetNumberOfUsersOnlineCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetPasswordAttemptWindowCompletedEventHandler(object sender, GetPasswordAttemptWindowCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetPasswordCompletedEventHandler(object sender, GetPasswordCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetPasswordFormatCompletedEventHandler(object sender, GetPasswordFormatCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetPasswordStrengthRegularExpressionCompletedEventHandler(object sender, GetPasswordStrengthRegularExpressionCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetRequiresQuestionAndAnswerCompletedEventHandler(object sender, GetRequiresQuestionAndAnswerCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetRequiresUniqueEmailCompletedEventHandler(object sender, GetRequiresUniqueEmailCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetUserByKeyCompletedEventHandler(object sender, GetUserByKeyCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetUserByNameCompletedEventHandler(object sender, GetUserByNameCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void GetUserNameByEmailCompletedEventHandler(object sender, GetUserNameByEmailCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void ResetPasswordCompletedEventHandler(object sender, ResetPasswordCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void SetApplicationNameCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void UnlockUserCompletedEventHandler(object sender, UnlockUserCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void UpdateUserCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void ValidateUserCompletedEventHandler(object sender, ValidateUserCompletedEventArgs e);
}
