namespace Facebook.Unity
{
	/// <summary>
	/// Result of an app invite. Named by IMobileFacebook but declared nowhere else; it derives from
	/// IResult (declared here in src), so it cannot live with the Facebook stand-in in stubs/.
	/// </summary>
	public interface IAppInviteResult : IResult
	{
	}
}
