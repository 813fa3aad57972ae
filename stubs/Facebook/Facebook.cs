// Stand-in for the Facebook SDK (Facebook.Unity): the types the game's interface files name but do
// not declare, and FB.ShareLink, which records the share (title, description, link) in Shared and
// prints it; nothing leaves the machine. IAppInviteResult derives from the game's own IResult, so it
// lives in src/Facebook/Unity/ instead.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IFacebook
	{
	}

	public interface IFacebookCallbackHandler
	{
	}

	public class AccessToken
	{
	}

	public static class FB
	{
		public static List<(string Title, string Description, string Url)> Shared = new List<(string, string, string)>();

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL)
		{
			string url = contentURL == null ? "" : contentURL.ToString();
			Shared.Add((contentTitle, contentDescription, url));
			Debug.Log("[Facebook] share \"" + contentTitle + "\" - " + contentDescription + " (" + url + ")");
		}
	}
}
