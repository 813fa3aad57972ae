// Stand-in for the Vungle plugin (Vungle, AdFinishedEventArgs). An ad is available unless a test
// clears Available; playAd logs, records the call in Shown, raises onAdStartedEvent and on the next
// frame onAdFinishedEvent: a completed view of 30 of 30 seconds, or, when a test clears Completed
// (or Available), an unfinished view of 0 seconds.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
	public double TimeWatched { get; set; }
	public double TotalDuration { get; set; }
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	public static bool Available = true;
	public static bool Completed = true;
	public static List<string> Shown = new List<string>();

	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
		Debug.Log("[Vungle] init " + androidAppId);
	}

	public static bool isAdvertAvailable()
	{
		return Available;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		bool completo = Available && Completed;
		Shown.Add(user);
		Debug.Log("[Vungle] playAd incentivized=" + incentivized + " user=" + user + " -> completed view: " + completo);
		if (onAdStartedEvent != null)
			onAdStartedEvent();
		AdFinishedEventArgs args = new AdFinishedEventArgs { TimeWatched = completo ? 30 : 0, TotalDuration = 30, IsCompletedView = completo };
		Host.NextFrame(() => {
			if (onAdFinishedEvent != null)
				onAdFinishedEvent(args);
		});
	}
}
