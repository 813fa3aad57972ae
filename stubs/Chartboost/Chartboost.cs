// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation). showInterstitial only logs
// the location and records it in Shown; nothing is displayed.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string nome;

		private CBLocation(string nome)
		{
			this.nome = nome;
		}

		public override string ToString()
		{
			return nome;
		}
	}

	public static class Chartboost
	{
		public static List<string> Shown = new List<string>();

		public static void showInterstitial(CBLocation location)
		{
			Shown.Add(location.ToString());
			Debug.Log("[Chartboost] interstitial at " + location);
		}
	}
}
