/*
 * Controls the emerald shop canvas and its free-emerald video button, which has a cooldown. The
 * cooldown state is kept on PlayVideoZoneButton.adScript: vezesAssistidasEsmeraldas acts as a 0/1
 * flag and terminoEsmeraldaAd is the end time. CalculaHoraAD compares now with that end time and
 * either enables the button or disables it and starts the ContadorAd countdown. The countdown
 * enables the button again once the time has passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Loja_Shop : MonoBehaviour
{

    public static Loja_Shop shopScript;
    public GameObject canvas;
    public Text contador;
    public Button botaoAdEsmeralda;
    /// <summary>
    /// While true, Update checks every frame for a ready video and then runs CalculaHoraAD once.
    /// </summary>
    public bool conferirAd;
    /// <summary>
    /// The countdown loop runs only while this is false.
    /// </summary>
    public bool podeassistir = true;
    // Use this for initialization
    void Start()
    {
        shopScript = this;
    }

    public void AbrirLojaShop()
    {
        canvas.SetActive(true);
        CalculaHoraAD();
    }

    // Update is called once per frame
    void Update()
    {
        if (conferirAd)
        {
            if (PlayVideoZoneButton.adScript.CheckVideoDisponivelAgora())
            {
                conferirAd = false;
                CalculaHoraAD();
            }
        }
    }

    public void FecharLojaShop()
    {
        canvas.SetActive(false);
    }

    /// <summary>
    /// A flag of 0 or less means no cooldown. Otherwise the button is enabled only after
    /// terminoEsmeraldaAd has passed. Saves unless a load is in progress.
    /// </summary>
    public void CalculaHoraAD()
    {
        int vezes = PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas;
        if (vezes > 0)
        {
            DateTime termino = PlayVideoZoneButton.adScript.terminoEsmeraldaAd;
            DateTime agora = DateTime.Now;
            if (DateTime.Compare(agora, termino) > 0)
            {
                AtivaBotaoAd();
            }
            else
            {
                DesativaBotaoAd();
            }
        }
        else if (vezes <= 0)
        {


            AtivaBotaoAd();
        }
        if (!GameGlobals.globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }
    }

    /// <summary>
    /// Hides the countdown and clears the flag, which ends any running ContadorAd loop after its
    /// current wait.
    /// </summary>
    public void AtivaBotaoAd()
    {
        botaoAdEsmeralda.interactable = true;
        contador.gameObject.SetActive(false);
        podeassistir = true;
        PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas = 0;
    }

    /// <summary>
    /// Stops earlier coroutines so only one countdown updates the text.
    /// </summary>
    public void DesativaBotaoAd()
    {
        botaoAdEsmeralda.interactable = false;
        contador.gameObject.SetActive(true);
        podeassistir = false;
        PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas = 1;
        StopAllCoroutines();
        StartCoroutine(ContadorAd());

    }

    /// <summary>
    /// Once per second, writes the time left in hours, minutes and seconds. For example, 1 h 5 min
    /// 3 s shows "1h 5min 3seg." in Portuguese. When the end time has passed, the button is enabled
    /// again.
    /// </summary>
    public IEnumerator ContadorAd()
    {
        // The end time is read once, so a later change to it does not reach a countdown that is
        // already running.
        DateTime terminoTempoAd = PlayVideoZoneButton.adScript.terminoEsmeraldaAd;
        while (!podeassistir)
        {
            DateTime agora = DateTime.Now;
            if (DateTime.Compare(agora, terminoTempoAd) < 0)
            {
                TimeSpan diferenca = terminoTempoAd.Subtract(agora);
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    contador.text = diferenca.Hours.ToString() + "h " + diferenca.Minutes.ToString() + "min " + diferenca.Seconds.ToString() + "seg.";
                }
                else
                {
                    contador.text = diferenca.Hours.ToString() + "h " + diferenca.Minutes.ToString() + "min " + diferenca.Seconds.ToString() + "sec.";
                }
               
            }
            else
            {
                AtivaBotaoAd();
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Requests an emerald video when online. An empty provider name shows nothing. If no video is
    /// ready, a localized wait message is shown.
    /// </summary>
    public void AdCompraEsmeralda()
    {
        if (GameController.HasConnection())
        {
            if (PlayVideoZoneButton.adScript.CheckSeAlgumVideoDisponivelEsmeralda())
            {

                string temp = PlayVideoZoneButton.adScript.CheckQualVideoDisponivelEsmeralda();
                if ( temp != string.Empty)
                {
                    PlayVideoZoneButton.adScript.MostrarAdEspecificoEsmeralda(temp);

                }


            }
            else
            {
                string temp = string.Empty;
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    temp = "Os mineiros estão terminando seu comercial! Volte daqui a pouco.";
                }
                else
                {
                    temp = "Our miners are finishing your advertisement! Come back later.";
                }
                POPUPManager.instance.AtivaPopUpOpsGeral(temp);
            }
        }
        else
        {
            POPUPManager.instance.AtivaPopUpOpsGeral(true);
        }
    }

	/// <summary>
	/// Passes the id unchanged to inicializador.i.ComprarGood.
	/// </summary>
	public void ComprarGood(string id)
	{
		inicializador.i.ComprarGood (id);
	}

}
