// Stand-in for Soomla Grow (Grow.Highway, Grow.Sync). Initialize only logs that it ran (and the sync
// flags); no event is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Grow.Highway
{
	public static class GrowHighway
	{
		public static void Initialize()
		{
			Debug.Log("[Grow] GrowHighway initialised");
		}
	}

	public static class HighwayEvents
	{
		public static Action OnGrowSyncInitialized;
		public static Action<IList<string>> OnModelSyncFinished;
		public static Action<IList<string>, IList<string>> OnStateSyncFinished;
	}
}

namespace Grow.Sync
{
	public static class GrowSync
	{
		public static void Initialize(bool modelSync, bool stateSync)
		{
			Debug.Log("[Grow] GrowSync initialised (model " + modelSync + ", state " + stateSync + ")");
		}
	}
}
