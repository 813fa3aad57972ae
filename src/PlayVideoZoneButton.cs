/*
 * Decides when rewarded videos may be offered and plays them through three ad networks in a fixed
 * fallback order. CalculoPodeAssistir either opens a new 60-minute window or compares the watch
 * count with vezesPorHora. SetHorasAd then draws random times in the rest of that window, saves,
 * and starts a coroutine that checks after 180 seconds whether the earliest time is due. The Check
 * methods try a Unity Ads placement first, then Vungle, then AdColony, and MostrarAdEspecifico
 * plays the one named. Rewards are granted in the Unity Ads callbacks here and in VungleComboUI,
 * and both update the counters kept in this shared instance.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayVideoZoneButton : MonoBehaviour {

	/// <summary>
	/// Set in Start so that VungleComboUI and other scripts can reach the counters and fallback
	/// methods; it stays null until this component starts.
	/// </summary>
	public static PlayVideoZoneButton adScript;

	public bool podeAssistir = true;
	public DateTime comecoHoraAd;
	public DateTime terminoEsmeraldaAd;

	public int vezesPorHora = 5;

	public DateTime[] horasAds;
	public int vezesAssistidasMineiros;
	public int vezesAssistidasEsmeraldas;

    /// <summary>
    /// Replaced in Start by the ids ADCAdManager returns for the two keys below. The AdColony
    /// availability checks read these resolved ids, while playback passes the keys instead.
    /// </summary>
    private String zoneIdMineiro = "YOUR_ADCOLONY_ZONE_ID_MINEIRO"; //default
    private String zoneIdEsmeralda = "YOUR_ADCOLONY_ZONE_ID_ESMERALDA"; //default

    public string zoneIdKeyMineiro = "VideoContratacao"; //default
    public string zoneIdKeyEsmeralda = "VideoEsmeralda"; //default

    private void Start()
	{
		adScript = this;
        zoneIdMineiro = ADCAdManager.GetZoneIdByKey(zoneIdKeyMineiro);
        zoneIdEsmeralda = ADCAdManager.GetZoneIdByKey(zoneIdKeyEsmeralda);
    }

	private void Update()
	{

	}

    public void PlayVideoMiner()
    {
        ADCAdManager.ShowVideoAdByZoneKey(zoneIdKeyMineiro, false, false);
    }

	public void PlayVideoEsmeralda()
    {
        ADCAdManager.ShowVideoAdByZoneKey(zoneIdKeyEsmeralda, false, false);
    }

	/// <summary>
	/// Looks only at AdColony's miner zone and applies no hourly quota.
	/// </summary>
	public bool CheckVideoDisponivelMineiro()
	{
		bool existe = false;

        if (AdColony.IsV4VCAvailable(zoneIdMineiro))
        {
            existe = true;

        }
        else
        {
            existe = false;
        }

        return existe;
	}

	public bool CheckVideoDisponivelEsmeralda()
	{
		bool existe = false;

        if (AdColony.IsV4VCAvailable(zoneIdEsmeralda))
        {
            existe = true;
        }
        else
        {
            existe = false;
        }

		return existe;
	}

	/// <summary>
	/// Needs both a ready AdColony miner video and the earliest scheduled time to be due within
	/// three minutes, so a video that loads early is still not offered.
	/// </summary>
	public bool CheckVideoDisponivelAgora()
	{
		bool existe = false;

        if (AdColony.IsV4VCAvailable(zoneIdMineiro))
        {
            if (CheckProximos3Min())
            {
                existe = true;
            }
            else
            {
                existe = false;
            }
        }
        else
        {
            existe = false;
        }

        return existe;
	}

	/// <summary>
	/// Example with vezesPorHora 5: 70 minutes after comecoHoraAd, the window restarts at now with
	/// the count at 0. At 30 minutes in with 5 watched, podeAssistir turns false. SetHorasAd runs
	/// in either case, so the schedule, the save and the check coroutine follow every
	/// recalculation.
	/// </summary>
	public void CalculoPodeAssistir()
	{
		DateTime hoje = System.DateTime.Now;

		TimeSpan diferenca = hoje.Subtract(comecoHoraAd);

		if(diferenca.TotalMinutes >= 60)
		{
			podeAssistir = true;
			vezesAssistidasMineiros = 0;
			comecoHoraAd = hoje;
		}
		else if(diferenca.TotalMinutes < 60)
		{
			if(vezesAssistidasMineiros >= vezesPorHora)
			{
				podeAssistir = false;
			}
			else if(vezesAssistidasMineiros < vezesPorHora)
			{
				podeAssistir = true;
			}
		}

		SetHorasAd();
	}

	/// <summary>
	/// Spreads the remaining quota over the rest of the current hour. Example: the window began at
	/// 10:00, it is now 10:20, and 2 of 5 were watched. That gives adsQueFalta 3 and
	/// minutosProximaHora 60 − 20 = 40, so three times between 10:20 and 10:59 are drawn. Sorting
	/// puts the earliest at horasAds[0] for CheckProximos3Min.
	/// </summary>
	public void SetHorasAd()
	{
		// When podeAssistir is false, the previous horasAds is kept as it is; the save and the
		// coroutine below still run.
		if(podeAssistir)
		{
			int adsQueFalta = vezesPorHora - vezesAssistidasMineiros;

			DateTime hojeTemp = System.DateTime.Now;

			TimeSpan passouDaHora = hojeTemp.Subtract(comecoHoraAd);

			DateTime hojeProximaHora = comecoHoraAd.AddHours(1);

			// Always 60, because the target is exactly one hour after the same start. Subtracting
			// the whole elapsed minutes then leaves the minutes still left in the window.
			int minutosProximaHora = (int)(hojeProximaHora - comecoHoraAd).TotalMinutes;

			minutosProximaHora -= (int)passouDaHora.TotalMinutes;

			System.Random rnd = new System.Random();

			horasAds = new DateTime[adsQueFalta];

			for(int i = 0; i < adsQueFalta; i++)
			{
				// Next returns a value from 0 up to one less than the bound, so each drawn time
				// lands before the window closes.
				int sorteio = rnd.Next(minutosProximaHora);
				horasAds [i] = hojeTemp.AddMinutes(sorteio);
			}

			Array.Sort (horasAds);
		}

		// Skipped while the game is loading, so a recalculation during load writes no save.
		if(!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}

		// Each call starts its own one-shot coroutine; earlier ones are not stopped.
		StartCoroutine(CheckCada3());
	}

	/// <summary>
	/// True when horasAds[0] is at most three minutes ahead of now. Times already past count too,
	/// since they give negative minutes.
	/// </summary>
	public bool CheckProximos3Min()
	{
		if(podeAssistir)
		{
			TimeSpan check3min = horasAds [0].Subtract (DateTime.Now);

			if(check3min.TotalMinutes <= 3)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Waits 180 seconds once and then checks a single time. It does not loop, so any further check
	/// depends on SetHorasAd starting another coroutine.
	/// </summary>
	public IEnumerator CheckCada3()
	{
		yield return new WaitForSeconds(180f);

		if(CheckProximos3Min())
		{
			Loja_Personagens.lojaScript.AtivaAdAleatorio();
		}
	}

	/// <summary>
	/// Starts a new window at the current time. Only the emerald counter is cleared here; the miner
	/// counter is cleared by CalculoPodeAssistir.
	/// </summary>
	public void ResetHoraAd()
	{
		comecoHoraAd = System.DateTime.Now;
        vezesAssistidasEsmeraldas = 0;
	}
    
    /// <summary>
    /// The order sets priority: the Unity Ads placement first, then Vungle, then AdColony's emerald
    /// zone. The Vungle check takes no zone, so the same answer serves both reward types.
    /// </summary>
    public bool CheckSeAlgumVideoDisponivelEsmeralda()
    {
        bool temVideo = false;

        if(Advertisement.IsReady("esmeraldasAds"))
        {
            temVideo = true;
        }
        else
        {
            if(VungleComboUI.instance.CheckVideoDisponivel())
            {
                temVideo = true;
            }
            else
            {
                if(AdColony.IsV4VCAvailable(zoneIdEsmeralda))
                {
                    temVideo = true;
                }
            }
        }

        Debug.Log("Tem algum video disponivel: " + temVideo);

        return temVideo;
    }

    public bool CheckSeAlgumVideoDisponivelMineiro()
    {
        bool temVideo = false;

        if(Advertisement.IsReady("mineirosAds"))
        {
            temVideo = true;
        }
        else
        {
            if(VungleComboUI.instance.CheckVideoDisponivel())
            {
                temVideo = true;
            }
            else
            {
                if(AdColony.IsV4VCAvailable(zoneIdMineiro))
                {
                    temVideo = true;
                }
            }
        }

        return temVideo;
    }

    /// <summary>
    /// Returns a name that MostrarAdEspecificoEsmeralda accepts, chosen in the same order as
    /// CheckSeAlgumVideoDisponivelEsmeralda. It returns an empty string when nothing is ready, and
    /// the dispatcher ignores that.
    /// </summary>
    public string CheckQualVideoDisponivelEsmeralda()
    {
        string video = string.Empty;

        if(Advertisement.IsReady("esmeraldasAds"))
        {
            video = "Unity";
        }
        else
        {
            if(VungleComboUI.instance.CheckVideoDisponivel())
            {
                video = "Vungle";
            }
            else
            {
                if(AdColony.IsV4VCAvailable(zoneIdEsmeralda))
                {
                    video = "Adcolony";
                }
            }
        }

        Debug.Log("O video disponivel: " + video);

        return video;
    }

    public string CheckQualVideoDisponivelMineiro()
    {
        string video = string.Empty;

        if(Advertisement.IsReady("mineirosAds"))
        {
            video = "Unity";
        }
        else
        {
            if(VungleComboUI.instance.CheckVideoDisponivel())
            {
                video = "Vungle";
            }
            else
            {
                if(AdColony.IsV4VCAvailable(zoneIdMineiro))
                {
                    video = "Adcolony";
                }
            }
        }

        return video;
    }

    /// <summary>
    /// Any string other than the three names does nothing. The bool passed to PlayVideoVungle tells
    /// VungleComboUI which reward to grant when the view completes; false means emeralds.
    /// </summary>
    public void MostrarAdEspecificoEsmeralda(string temp)
    {
        Debug.Log("Vai mostrar: " + temp);

        if(temp == "Unity")
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultEsmeraldas;

            Advertisement.Show("esmeraldasAds", options);
        }
        else if(temp == "Vungle")
        {
            VungleComboUI.instance.PlayVideoVungle(false);
        }
        else if(temp == "Adcolony")
        {
            PlayVideoEsmeralda();
        }
    }

    /// <summary>
    /// Same dispatch as the emerald version, except that true makes VungleComboUI deliver a miner.
    /// </summary>
    public void MostrarAdEspecificoMineiro(string temp)
    {
        Debug.Log("Vai mostrar: " + temp);

        if(temp == "Unity")
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultMineiros;

            Advertisement.Show("mineirosAds", options);
        }
        else if(temp == "Vungle")
        {
            VungleComboUI.instance.PlayVideoVungle(true);
        }
        else if(temp == "Adcolony")
        {
            PlayVideoMiner();
        }
    }

    public void ShowRewardedAdEsmeraldas()
    {
        Debug.Log("Nao estou chamando isso");
    }

    /// <summary>
    /// Finished grants one emerald, records the watch and sets terminoEsmeraldaAd three hours ahead
    /// before the shop recalculates. Skipped grants nothing. Failed moves on to Vungle, whose own
    /// finish handler can in turn move on to AdColony.
    /// </summary>
    private void HandleShowResultEsmeraldas(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GameGlobals.globalScript.AddEsmeraldas(1);
                vezesAssistidasEsmeraldas++;
                terminoEsmeraldaAd = DateTime.Now.AddHours(3);
                POPUPManager.instance.AtivaPopUpBoa(false);

                if (!GameGlobals.globalScript.loading)
                {
                    SaveLoad.saveLoadScript.Save();
                }

                Loja_Shop.shopScript.CalculaHoraAD();

                if (UnityAnalytics.instance != null)
                {
                    UnityAnalytics.instance.AddEventoAssistiuAdEsmeralda("Unity");
                }

                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                VungleComboUI.instance.PlayVideoVungle(false);
                break;
        }
    }

    /// <summary>
    /// On Finished, the miner at the shop's current indiceMiner is delivered and counted. If the
    /// next scheduled time is already due, the quota and schedule are recalculated and another
    /// random offer is shown. Otherwise all offers are hidden and indiceAd is set to -1.
    /// VungleComboUI repeats these steps for its own completed views.
    /// </summary>
    private void HandleShowResultMineiros(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                int indiceTemp = Loja_Personagens.lojaScript.indiceMiner;

                GameController.controllerScript.EntregaMiner(indiceTemp, false);

                vezesAssistidasMineiros++;

                if (CheckProximos3Min())
                {
                    CalculoPodeAssistir();
                    Loja_Personagens.lojaScript.AtivaAdAleatorio();
                }
                else
                {
                    Loja_Personagens.lojaScript.DesativaTodosAds();
                    Loja_Personagens.lojaScript.indiceAd = -1;
                }

                POPUPManager.instance.AtivaPopUpBoa(true);

                if (!GameGlobals.globalScript.loading)
                {
                    SaveLoad.saveLoadScript.Save();
                }

                if (UnityAnalytics.instance != null)
                {
                    // The miner index is sent one-based.
                    UnityAnalytics.instance.AddEventoCompraMineiros(indiceTemp + 1, "Unity");
                }

                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                Debug.Log ("Nao tem em unity, e vai chamar vungle");
                VungleComboUI.instance.PlayVideoVungle (true);
                break;
        }
    }

    /// <summary>
    /// Plays the emerald placement directly, using the same result handler as the Unity branch of
    /// MostrarAdEspecificoEsmeralda.
    /// </summary>
    public void PlayVideoUnity()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResultEsmeraldas;

        Advertisement.Show("esmeraldasAds", options);
    }
}
