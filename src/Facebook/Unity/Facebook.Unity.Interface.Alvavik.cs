/*
 * Declares the callback delegates and result contracts used by the Facebook calls. Every result
 * type extends IResult, so any callback can read Error, Cancelled, the raw text and a dictionary
 * before the fields of its own type.
 */
namespace Facebook.Unity
{
	/// <summary>
	/// The constraint limits callbacks to IResult types, so a FacebookDelegate&lt;ILoginResult&gt;
	/// receives both the token and the shared error fields.
	/// </summary>
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void InitDelegate();

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	/// <summary>
	/// Result interface for App Link responses. 
	/// </summary>
	public interface IAppLinkResult : IResult
	{
		string Url { get; }
		string TargetUrl { get; }
		string Ref { get; }
		System.Collections.Generic.IDictionary<string, object> Extras { get; }
	}
	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }

		System.Collections.Generic.IEnumerable<string> To { get; }
	}

	/// <summary>
	/// Holds information about the results of a graph request.
	/// </summary>
	public interface IGraphResult : IResult
	{
		System.Collections.Generic.IList<object> ResultList { get; }
		UnityEngine.Texture2D Texture { get; }
	}

	/// <summary>
	/// Result interface for group creation responses. 
	/// </summary>
	public interface IGroupCreateResult : IResult
	{
		string GroupId { get; }
	}

	/// <summary>
	/// Internal only: adds a CallbackId to the shared result fields without exposing it publicly.
	/// </summary>
	internal interface IInternalResult : IResult
	{
		string CallbackId { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}
	public interface IResult
	{
		string Error { get; }

		System.Collections.Generic.IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }

		bool Cancelled { get; }
	}

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}
	public enum OGActionType
	{
		SEND,
		ASKFOR,
		TURN
	}

	public enum ShareDialogMode
	{
		AUTOMATIC,
		NATIVE,
		WEB,
		FEED
	}

}
