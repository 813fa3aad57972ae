using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows a Chartboost ad when a shop panel opens, unless ad removal has been bought.
/// </summary>
public class ChartboostExample : MonoBehaviour {

	public static ChartboostExample bannerScript;

	void Start () {
		bannerScript = this;
	}

	/// <summary>
	/// Slot 0 of itensCompradosShop counts the ad-removal purchases (inicializador.Comprou).
	/// </summary>
	public void MostraAdBanner(){
		if(MenuBehaviour.menuScript.itensCompradosShop[0] > 0){
			return;
		}

		Chartboost.showInterstitial(CBLocation.Default);
	}
}
