/// <summary>
/// Kinds of video ad zone; None is zero, the enum's default value.
/// </summary>
public enum ADCVideoZoneType {
	None = 0,
	Interstitial = 1,
	V4VC = 2,
}
