/*
 * Starts Vungle, lets other scripts play a Vungle video for either a miner or an emerald reward,
 * and grants that reward when Vungle reports a completed view. The mineiro field carries the
 * reward kind from PlayVideoVungle to the finish event. The handlers update counters on
 * PlayVideoZoneButton.adScript. A near-zero incomplete view passes the request on to AdColony
 * through that same instance.
 */
using UnityEngine;

public class VungleComboUI : MonoBehaviour {
	/// <summary>
	/// Assigned in Start; PlayVideoZoneButton calls through it, so it is null until this component
	/// starts.
	/// </summary>
	public static VungleComboUI instance;

	/// <summary>
	/// Holds the last reward kind requested. A second PlayVideoVungle call before the first
	/// finishes overwrites it, and the finish event grants whichever kind is stored then.
	/// </summary>
	public bool mineiro;

	void Start () {
		instance = this;
        
		Vungle.init("YOUR_VUNGLE_APP_ID" , "vungleTest" , "vungleTest");
	}
	/// <summary>
	/// Subscribing here and removing the same handlers in OnDisable keeps exactly one subscription
	/// while enabled, and a disabled object receives no events.
	/// </summary>
	void OnEnable() {
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdFinishedEvent += onAdFinishedEvent;
		Vungle.adPlayableEvent += adPlayableEvent;
	}
	void OnDisable() {
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;
		Vungle.adPlayableEvent -= adPlayableEvent;
	}
	
	// Example event handlers
	void onAdStartedEvent() {
		Debug.Log( "onAdStartedEvent" );
	}

	public void PlayVideoVungle(bool mineiro)
    {
		// The parameter shadows the field, hence this.mineiro.
		this.mineiro = mineiro;

		Vungle.playAd(true, "user-tag", 6);
	}

	void onAdFinishedEvent( AdFinishedEventArgs arg) {
		Debug.Log( "onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView );

		// Only completed views pay out. The miner branch mirrors HandleShowResultMineiros and the
		// emerald branch mirrors HandleShowResultEsmeraldas, differing only in the network name
		// sent to analytics.
		if(arg.IsCompletedView)
        {
			//Vou conceder o premio

			if(mineiro)
            {
				int indiceTemp = Loja_Personagens.lojaScript.indiceMiner;

				GameController.controllerScript.EntregaMiner(indiceTemp, false);

				PlayVideoZoneButton.adScript.vezesAssistidasMineiros++;

				if(PlayVideoZoneButton.adScript.CheckProximos3Min())
                {
					PlayVideoZoneButton.adScript.CalculoPodeAssistir();
					Loja_Personagens.lojaScript.AtivaAdAleatorio();
				}
				else
                {
					Loja_Personagens.lojaScript.DesativaTodosAds();
					Loja_Personagens.lojaScript.indiceAd = -1;
				}

				POPUPManager.instance.AtivaPopUpBoa(true);

				if(!GameGlobals.globalScript.loading)
                {
					SaveLoad.saveLoadScript.Save();
				}

				if(UnityAnalytics.instance != null)
                {
					UnityAnalytics.instance.AddEventoCompraMineiros(indiceTemp + 1, "Vungle");
				}
			}
			else
            {
				GameGlobals.globalScript.AddEsmeraldas(1);
				PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas++;
				PlayVideoZoneButton.adScript.terminoEsmeraldaAd = System.DateTime.Now.AddHours(3);
				POPUPManager.instance.AtivaPopUpBoa(false);

				if(!GameGlobals.globalScript.loading)
                {
					SaveLoad.saveLoadScript.Save();
				}

				Loja_Shop.shopScript.CalculaHoraAD();

				if(UnityAnalytics.instance != null)
                {
					UnityAnalytics.instance.AddEventoAssistiuAdEsmeralda("Vungle");
				}
			}
		}
        else
        {
            // Longer incomplete views grant nothing and start no fallback.
            if(arg.TimeWatched >= 0 && arg.TimeWatched <= 1)
            { //significa que nao tem no unity, ou no vungle, ou que o player abortou a visualizacao
                Debug.Log("Nao viu no vungle, entao vai jogar para o adcolony");

                if (mineiro)
                {
                    //Vou chamar o adcolony
                    PlayVideoZoneButton.adScript.PlayVideoMiner();
                }
                else
                {
                    PlayVideoZoneButton.adScript.PlayVideoEsmeralda();
                }
            }
        }
	}

	void adPlayableEvent( bool playable ) {
		Debug.Log( "adPlayableEvent: " + playable );
	}

    /// <summary>
    /// Takes no zone, so PlayVideoZoneButton uses this same answer for both miner and emerald
    /// checks.
    /// </summary>
    public bool CheckVideoDisponivel()
    {
        return Vungle.isAdvertAvailable();
    }
}
