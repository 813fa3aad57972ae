namespace ChartboostSDK
{
	
	/// <summary>
	/// Whether to respect iOS status bar
	/// https://help.chartboost.com/en/articles/43025-ios-programmatic-troubleshooting
	/// </summary>
	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2,
	}
	
	/// <summary>
	/// Chartboost Level Type enum. The trigger for an CBImpressionTypeLevelComplete event. 
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Numbering starts at 1, so default(CBLevelType), which is 0, is no named member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	}

	/// <summary>
	/// Members are numbered 0 to 3 by order, so reordering them changes their values.
	/// </summary>
	public enum CBClickError
	{
		/// <summary>
		/// The URL given from the specified ad was malformed or invalid.
		/// </summary>
		UriInvalid,

		/// <summary>
		/// There is no specified application capable of opening the given URI.
		/// </summary>
		UriUnrecognized,

		/// <summary>
		/// The user has failed our age gate.
		/// </summary>
		AgeGateFailure,
		
		/// <summary>
		/// An unhandled, internal error has occurred, and we're very sorry. We just need to figure that out.
		/// </summary>
		Internal,
	}
}
