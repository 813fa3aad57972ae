/*
 * Declares the mobile-only Facebook calls and the handler methods that each take a string message.
 * It also declares a minimal static-call wrapper for an Android Java class.
 */
namespace Facebook.Unity.Mobile
{
	using Facebook.Unity.Mobile.Android;
	internal interface IMobileFacebook : IFacebook
	{
		ShareDialogMode ShareDialogMode { get; set; }
		void AppInvite(System.Uri appLinkUrl, System.Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback);
		void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
	}
	internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
	{
		void OnAppInviteComplete(string message);
		void OnFetchDeferredAppLinkComplete(string message);
	}
}

namespace Facebook.Unity.Mobile.Android
{
	/// <summary>
	/// The generic overload returns a value; the params overload returns nothing.
	/// </summary>
	internal interface IAndroidJavaClass
	{
		T CallStatic<T>(string methodName);

		void CallStatic(string methodName, params object[] args);
	}
}
