// Stand-in for the AdColony plugin (AdColony) and its demo manager (ADCAdManager, which the game
// calls but does not ship). A V4VC video is available unless a test clears AdColony.Available; a
// zone key maps to the zone id "vz_" + key. ShowVideoAdByZoneKey logs the key, records it in
// ADCAdManager.Shown and finishes on the next frame with a completed view (only logged: nothing in
// the game listens to AdColony results).
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public static bool Available = true;

	public static bool IsV4VCAvailable(string zoneId)
	{
		return Available;
	}
}

public static class ADCAdManager
{
	public static List<string> Shown = new List<string>();

	public static string GetZoneIdByKey(string key)
	{
		return "vz_" + key;
	}

	public static void ShowVideoAdByZoneKey(string key, bool offerV4VCBeforePlay, bool showPopUpAfter)
	{
		Shown.Add(key);
		Debug.Log("[AdColony] show zone " + GetZoneIdByKey(key) + " (" + key + ")");
		bool completo = AdColony.Available;
		Host.NextFrame(() => Debug.Log("[AdColony] zone " + GetZoneIdByKey(key) + " finished, completed view: " + completo));
	}
}
