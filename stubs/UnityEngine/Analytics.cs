// Stand-in for Unity Analytics (UnityEngine.Analytics). CustomEvent sends nothing: it records the
// event name and a copy of its data in Events, logs it and answers Ok.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		public static List<(string Name, Dictionary<string, object> Data)> Events = new List<(string, Dictionary<string, object>)>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Dictionary<string, object> copia = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
			Events.Add((customEventName, copia));
			Debug.Log("[Analytics] " + customEventName + " {" + string.Join(", ", copia.Select(p => p.Key + "=" + p.Value)) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
