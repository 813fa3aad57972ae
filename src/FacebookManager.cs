using UnityEngine;
using System;
using Facebook.Unity;

/// <summary>
/// Shares a completed achievement on Facebook with the name and description shown in the
/// achievement list, linking to the game's store page.
/// </summary>
public class FacebookManager : MonoBehaviour {

	public static FacebookManager instance;

	void Start () {
		instance = this;
	}

	public void ShareCustom(int indice){
		string nome = AchievementsManager.instance.GetNomeConquista(indice);
		string descricao = AchievementsManager.instance.GetDescricaoConquista(indice);

		// Same store address as the rate-app pop-up.
		FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=YOUR_APP_ID"), nome, descricao, null);
	}
}
