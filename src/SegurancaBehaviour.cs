/*
 * Sells timed protection cards and tracks a single protection window. ComprarSeguranca charges
 * gold for card 0 or esmeraldas for other cards, counts the purchase, stores start and end times
 * in horasSeguranca and calls AtivaSeguranca. AtivaSeguranca turns off the Duende and starts
 * CheckSeguranca, which ends the window once its end time passes. Purchase counts feed
 * AtualizaCompras for the labels and an achievement, and RetornaPrecoSegurancaUm for the rising
 * price of card 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class SegurancaBehaviour : MonoBehaviour
{

    public static SegurancaBehaviour segurancaCards;
	public GameObject canvasCards;
	public GameObject canvasUpgrades;

	public GameObject[] segurancas;
	public int[] numeroCompras;
	public int[] precoCards;
	public int[] vantagem;
	public int totalComprasSegurancas;
	public bool ativo;
    public GameObject popUpSemGold;
    public ScrollRect scroll;

    public Text segurancaUmPreco;

    /// <summary>
    /// Index 0 holds the start and index 1 the end of the current window; default values compare as
    /// earlier than now, which reads as inactive.
    /// </summary>
    DateTime[] horasSeguranca = new DateTime[2];

    // Use this for initialization
    void Start()
    {
        segurancaCards = this;
        StartCoroutine(Comeco());
    }

    void OnEnable()
    {
    }

    public IEnumerator Comeco()
    {
        // After a 0.3 second wait, card 0's price is rebuilt from its stored purchase count, and
        // the int cast drops any fraction.
        yield return new WaitForSeconds(0.3f);
        float precoAtual = RetornaPrecoSegurancaUm();
        precoCards[0] = (int)precoAtual;
        segurancaUmPreco.text = SaveLoad.saveLoadScript.ConverteTexto(precoAtual);
    }

	public void CalculaSeguranca(){
        DateTime agora = DateTime.Now;
		//Se a data atual for maior que a data da seguranca
        //Significa que ainda estah no periodo valido e ativa seguranca
        if (DateTime.Compare(horasSeguranca[1], agora) > 0)
        {
            AtivaSeguranca();
        }
        else
            DesativaSeguranca();

    }

	public void AtualizaCompras(){
		totalComprasSegurancas = 0;
		for (int i = 0; i < segurancas.Length; i++) {
			Text textoNumCompras = segurancas[i].transform.FindChild("Compras").GetComponent<Text>();
            if (MenuBehaviour.menuScript.idiomaPort)
                textoNumCompras.text = "Compras: " + numeroCompras[i];
			else
                textoNumCompras.text = "Bought: " + numeroCompras[i];
            totalComprasSegurancas += numeroCompras[i];
		}
		// somaAlivio is the sum of purchases times vantagem for each card, built by repeated
		// addition: eight purchases of a card with vantagem 15 reach the 120 needed for
		// achievement 11.
		int somaAlivio = 0;
		for (int i = 0; i < numeroCompras.Length; i++) {
			for (int j = 0; j < numeroCompras[i]; j++) {
				somaAlivio += vantagem[i];
			}
		}
		if (somaAlivio >= 120) {
			AchievementsManager.instance.AddConquistaFeita (11);
		}
	}

	public void ComprarSeguranca(int indice){
        SoundsBehaviour.instance.PlaySomClickIcon();
        double goldAtual = GameGlobals.globalScript.GetGoldTotal();
        int esmeraldas = GameGlobals.globalScript.GetEsmeraldasTotal();
    
    // Purchases are refused while ativo is set, so a new window cannot be bought on top of a
    // running one.
    if (!ativo)
        { 
			// Card 0 is priced in gold and any other index in esmeraldas; apart from the currency,
			// both branches follow the same steps.
			if (indice == 0) {
				if (goldAtual >= precoCards [indice]) {
					// ResetSeguranca clears the old times and deactivates before payment is taken,
					// which also saves unless loading is under way.
					ResetSeguranca ();
					GameGlobals.globalScript.AddGold (-precoCards [indice]);
					Text textoNumCompras = segurancas [indice].transform.FindChild ("Compras").GetComponent<Text> ();
					AddCompraIndice (indice);
                    if (MenuBehaviour.menuScript.idiomaPort)
                        textoNumCompras.text = "Compras: " + numeroCompras[indice];
                    else
                        textoNumCompras.text = "Bought: " + numeroCompras[indice];
                    // The Duende state is read before AtivaSeguranca switches it off, so analytics
                    // records whether it was on at the moment of purchase.
                    bool duendeAtivo = DuendeBehaviour.duendeController.ativado;
                    DateTime instanteAtual = DateTime.Now;
                    horasSeguranca[0] = instanteAtual;
                    // vantagem gives the window length in hours: vantagem 8 bought at 10:00 runs
                    // until 18:00.
                    horasSeguranca[1] = horasSeguranca[0].AddHours((double)vantagem[indice]);

                    //Se a hora de agora for maior do que o instante do término do prazo
                    DateTime instanteAtual2 = DateTime.Now;

                    if (GameController.controllerScript.tutorial)
                    {
                        TutorialManager.instance.ConfirmaTuto(23);
                    }

                    if (DateTime.Compare(instanteAtual2, horasSeguranca[1]) > 0)
                        horasSeguranca[1].AddDays(1);
                   
                    //Deativa Canvas Upgrade e Ativa Cards Upgrade
                    canvasCards.SetActive(false);
					canvasUpgrades.SetActive (true);

					// Activation comes after the times are set, because it passes them to the UI
					// and the coroutine checks against horasSeguranca[1].
					AtivaSeguranca ();

					if (UnityAnalytics.instance != null)
						UnityAnalytics.instance.AddEventoCompraSeguranca (vantagem [indice], duendeAtivo);
				} else {
					ativo = false;
					AtivaPopUpSemGold (true);
				}
                if (!GameGlobals.globalScript.loading)
                    SaveLoad.saveLoadScript.Save();
			} else {

				if (esmeraldas >= precoCards [indice]) {
					ResetSeguranca ();
					GameGlobals.globalScript.AddEsmeraldas (-precoCards [indice]);
					Text textoNumCompras = segurancas [indice].transform.FindChild ("Compras").GetComponent<Text> ();
					AddCompraIndice (indice);
                    if (MenuBehaviour.menuScript.idiomaPort)
                        textoNumCompras.text = "Compras: " + numeroCompras[indice];
                    else
                        textoNumCompras.text = "Bought: " + numeroCompras[indice];
                    bool duendeAtivo = DuendeBehaviour.duendeController.ativado;
                    DateTime instanteAtual = DateTime.Now;
                    horasSeguranca[0] = instanteAtual;
                    horasSeguranca[1] = horasSeguranca[0].AddHours((double)vantagem[indice]);

                    //Se a hora de agora for maior do que o instante do término do prazo
                    DateTime instanteAtual2 = DateTime.Now;
                    if (DateTime.Compare(instanteAtual2, horasSeguranca[1]) > 0)
                        horasSeguranca[1].AddDays(1);

                    //Deativa Canvas Upgrade e Ativa Cards Upgrade
                    canvasCards.SetActive(false);
                    canvasUpgrades.SetActive(true);

                    AtivaSeguranca();
					
					if (UnityAnalytics.instance != null)
						UnityAnalytics.instance.AddEventoCompraSeguranca (vantagem [indice], duendeAtivo);
				} else {
					ativo = false;
					// AtivaPopUpSemGold acts only on true, so only the gold branch opens the
					// insufficient-funds popup.
					AtivaPopUpSemGold (false);
				}
                if(!GameGlobals.globalScript.loading)
                    SaveLoad.saveLoadScript.Save();
            }
        }
    }

    /// <summary>
    /// Each call starts another CheckSeguranca coroutine, and each one stops when ativo turns false
    /// or the end time passes.
    /// </summary>
    public void AtivaSeguranca(){
		ativo = true;
		if (DuendeBehaviour.duendeController.ativado) {
			DuendeBehaviour.duendeController.DesativarDuende ();
		}
        UIBehaviour.uiController.AtivaSeguranca(horasSeguranca[0],  horasSeguranca[1]);
        StartCoroutine (CheckSeguranca ());
	}

	public void AddCompraIndice(int i){
		numeroCompras [i]++;
		AtualizaCompras ();
		// Also raises the menu's security counter and saves status at once, apart from the full
		// Save.
		MenuBehaviour.menuScript._statusSeguranca++;
		SaveLoad.saveLoadScript.StatusSave ();
	}

	public void SetNumeroCompras(int[] temp){
		// The array is used as given, so it must be at least as long as segurancas, and vantagem
		// at least as long as it, for AtualizaCompras to index them.
		numeroCompras = temp;
		AtualizaCompras ();
	}
	public int[] GetNumeroCompras(){
		return numeroCompras;
	}


	public void SetHorasSeguranca(DateTime[] temp){
        horasSeguranca = temp;
        // Loaded times are checked at once, so an expired window comes back inactive and a running
        // one restarts its UI and coroutine.
        CalculaSeguranca ();
	}
    public DateTime[] GetHorasSeguranca()
    {
        return horasSeguranca;
    }
	public void DesativaSeguranca(){
		ativo = false;
		UIBehaviour.uiController.DesativaSeguranca ();
        if (!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }
	public void ResetSeguranca(){
        // A fresh array puts both times at default values, for which CheckSegurancaInTime can only
        // return false.
        horasSeguranca = new DateTime[2];
        DesativaSeguranca();
	}

	public void ResetNumeroCompras(){
		for (int i = 0; i < numeroCompras.Length; i++) {
			numeroCompras [i] = 0;
		}
	}

	public IEnumerator CheckSeguranca(){
		// The end time is tested before the first wait and then every 60 seconds, so expiry can be
		// noticed up to a minute late.
		while (ativo) {
            DateTime agora = DateTime.Now;
            if ((DateTime.Compare(agora, horasSeguranca[1]) > 0))
            {
                DesativaSeguranca();
                break;
            }
            yield return new WaitForSeconds (60);
		}
	}

    public bool CheckSegurancaInTime(DateTime tempoDuendeAparece)
    {
        // True only when the time is strictly after the start and no later than the end.
        if(DateTime.Compare(tempoDuendeAparece, horasSeguranca[0]) > 0)
        {
            if (DateTime.Compare(tempoDuendeAparece, horasSeguranca[1]) <= 0)
                return true;
            else
                return false;
        }
        else
            return false;
    }

	public double CheckTempoSeguro(){
		double result = 0;
		return result;
	}
	public void AtivaPopUpSemGold(bool temp){
		if (temp) {
            POPUPManager.instance.AtivaPopUpSemFundos(true);
        }
	}

	public int GetTotalComprasSegurancas(){
		AtualizaCompras ();
		return totalComprasSegurancas;
	}

	public void DesativaScrollSegurancaTutorial(){
		scroll.enabled = false;
	}
	public void AtivaScrollPosTutorial(){
		scroll.enabled = true;
	}

	public void AtivaMenuSeguranca() {
        SoundsBehaviour.instance.PlaySomClickIcon();

        canvasUpgrades.SetActive (false);
		canvasCards.SetActive (true);

        if (GameController.controllerScript.tutorial)
        {
            //Se for tutorial do sininho, as duas primeiras sao de graca;
            if (TutorialManager.instance.indiceTutorial == 23)
            {
                precoCards[0] = 0; 
                if (MenuBehaviour.menuScript.idiomaPort)
                    segurancaUmPreco.text = "Grátis!"; 
                else
                    segurancaUmPreco.text = "Free!"; 
            }
        }
        else
        {
            float precoAtual = RetornaPrecoSegurancaUm();
            precoCards[0] = (int)precoAtual;
            segurancaUmPreco.text = SaveLoad.saveLoadScript.ConverteTexto(precoAtual);
    }
        
    }

    public float RetornaPrecoSegurancaUm()
    {
        int precoBase = 5000;
        float precoAtual = precoBase;
        //15% de aumento no preço para cada aumentada
        float acrescimoPreco = 0.15f;

        //Faz os calculos do preco atual utilizando preco atual para recursao
        for (int i = 0; i < numeroCompras[0] - 1; i++)
        {
            precoAtual = precoAtual + precoAtual * acrescimoPreco;
        }
        return precoAtual;
    }

    public void VoltaCanvasUpgrade()
    {
        canvasCards.SetActive(false);
		Loja_Upgrades.upgradeScript.AtivaLojaUpgrades ();
    }

	public void FechaTudo(){
		GameController.controllerScript.DesativaLojaUpgrades ();
	}
    


}
