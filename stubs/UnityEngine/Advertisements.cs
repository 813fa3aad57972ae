// Stand-in for Unity Ads (UnityEngine.Advertisements). A video is always ready unless a test clears
// Available; Show logs the placement, records it in Shown and answers the callback on the next frame
// with Result (Finished unless a test sets another; Failed when not Available).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool Available = true;
		public static ShowResult Result = ShowResult.Finished;
		public static List<string> Shown = new List<string>();

		public static bool IsReady(string placementId)
		{
			return Available;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = Available ? Result : ShowResult.Failed;
			Shown.Add(placementId);
			Debug.Log("[Unity Ads] show " + placementId + " -> " + result);
			Host.NextFrame(() => {
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			});
		}
	}
}
