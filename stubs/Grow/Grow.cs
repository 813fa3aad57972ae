// Stand-in for Soomla Grow (Grow.Highway, Grow.Sync). Initialize only records that it ran (and the
// sync flags) and logs it; no event is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Grow.Highway
{
	public static class GrowHighway
	{
		public static bool Initialized;

		public static void Initialize()
		{
			Initialized = true;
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
		public static bool Initialized;
		public static bool ModelSync;
		public static bool StateSync;

		public static void Initialize(bool modelSync, bool stateSync)
		{
			Initialized = true;
			ModelSync = modelSync;
			StateSync = stateSync;
			Debug.Log("[Grow] GrowSync initialised (model " + modelSync + ", state " + stateSync + ")");
		}
	}
}
