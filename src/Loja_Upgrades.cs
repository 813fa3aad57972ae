/*
 * Drives the upgrade store panel. Start registers this component as a static instance and, after
 * the frame ends, sets card 10's image from one of two sprites according to the global gender
 * flag. Opening the store shows the panel, picks a description object by language and handles the
 * ad banner or the tutorial step; closing it reverses the panel state. Card levels come from
 * purchase counts kept in GameGlobals, and AtualizaCards copies them into each card component.
 * TrocarSexo spends emeralds to flip the gender, saves and reloads the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loja_Upgrades : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so callers reaching the store through it get null before that runs.
    /// </summary>
    public static Loja_Upgrades upgradeScript;

    /// <summary>
    /// Holds the new gender picked in TrocarSexo before it is written to the global flag.
    /// </summary>
    public bool masc = true;

    public GameObject painel;
  

    public GameObject lojaSeguranca;
    public GameObject lojaProducao;

    public bool popUpAtivo;
   

    public GameObject cardsPanel;
    /// <summary>
    /// Indexed by upgrade number, matching the purchase-count index in globals: card 0 gives the
    /// hours value, card 3 the miner seconds, card 8 the gender text and card 10 the gender image.
    /// </summary>
    public GameObject[] allCards = new GameObject[11];

    public ScrollRect scroll;

    public GameGlobals globals;
    public float horasPermitidas; //valor de construção inicial

    public GameObject powerBarDesc;
    public GameObject powerBarDescTexto;

    public Sprite[] liberarSprites;




    void Start()
    {
        upgradeScript = this;
        StartCoroutine(Comeco());
     
    }

	public IEnumerator Comeco(){
		// Runs at the end of the first frame, so the gender flag is read later than this Start.
		yield return new WaitForEndOfFrame ();
        Image imagemSexo = allCards[10].transform.Find("Imagem_Upgrade").gameObject.GetComponent<Image>();
		if (GameGlobals.globalScript.sexoMasc) {
            imagemSexo.sprite = liberarSprites[0];
		} else {
            imagemSexo.sprite = liberarSprites[1];
        }
	}
    public int GetNumeroComprasUpgradeIndice(int indice) {
        int quantCompra = globals.GetNumeroCompraUpgradesIndice(indice);

        return quantCompra;
    }
    public float GetHorasPermitidas() {
        // The value comes from card 0's GetVantagem, not from the horasPermitidas field.
        Cards cartaoConstrucao = allCards[0].GetComponent<Cards>();

        float valorEvolucao = cartaoConstrucao.GetVantagem();

        return valorEvolucao;
    }

    public float GetSegundosMiner() {
        Cards cartaoConstrucao = allCards[3].GetComponent<Cards>();

        float valorEvolucao = cartaoConstrucao.GetVantagem();

        return valorEvolucao;
    }

    public void AtivaLojaUpgrades() {
        painel.gameObject.SetActive(true);
        if (MenuBehaviour.menuScript.idiomaPort) {
            powerBarDesc.SetActive(true);
            powerBarDescTexto.SetActive(false);
        } else {
            powerBarDesc.SetActive(false);
            powerBarDescTexto.SetActive(true);
        }
        if (!GameController.controllerScript.tutorial) {
            // When the flag is false it is only set to true and no banner shows, so the banner
            // appears from a later opening on.
            if (GameController.controllerScript.CheckifShowBanner) {
                ChartboostExample.bannerScript.MostraAdBanner();
            } else {
                GameController.controllerScript.CheckifShowBanner = true;
            }
        }
    }

    public void AtivaLojaUpgradesInPos(int indice) {

        painel.gameObject.SetActive(true);

        // Index 11 keeps card 4 and index 22 keeps card 1; the panel is shifted so the kept card
        // sits in view. The hidden cards stay inactive until AtivaScrollTutorial turns every card
        // back on.
        if (indice == 11) {
            cardsPanel.transform.localPosition = new Vector3(319f, -18f, 0f);

            for (int i = 0; i < allCards.Length; i++) {
                if (i != 4) {
                    allCards[i].SetActive(false);
                }
            }
        }else if(indice == 22) {

            for (int i = 0; i < allCards.Length; i++) {
                if (i != 1) {
                    allCards[i].SetActive(false);
                }
            }
            cardsPanel.transform.localPosition = new Vector3(1282f, -18f, 0f);

        }
        // Outside the tutorial the banner is shown here without checking CheckifShowBanner; inside
        // it, a step is confirmed only if the current tutorial index is 11 or 22.
        if (!GameController.controllerScript.tutorial)
            ChartboostExample.bannerScript.MostraAdBanner();
        else if (TutorialManager.instance.indiceTutorial == 11) {
            TutorialManager.instance.ConfirmaTuto(11);

        } else if (TutorialManager.instance.indiceTutorial == 22) {
            TutorialManager.instance.ConfirmaTuto(22);
        }
    }

    public void DesativaLojaUpgrades() {
        
        // Clears popUpAtivo; with false no popup is opened.
        AtivaPOPUP(false, true);


        
        painel.gameObject.SetActive(false);
        lojaSeguranca.SetActive(false);
        // Moves the cards back to a fixed offset, undoing the position set by
        // AtivaLojaUpgradesInPos.
        cardsPanel.transform.localPosition = new Vector3(1622.255f, -18f, 1f);
        if (GameController.controllerScript.tutorial) {
            if (TutorialManager.instance != null) {
                // Closing at step 12 confirms 10, and at step 23 confirms 21.
                if (TutorialManager.instance.indiceTutorial == 12) {
                    TutorialManager.instance.ConfirmaTuto(10);

                }else if (TutorialManager.instance.indiceTutorial == 23) {
                    TutorialManager.instance.ConfirmaTuto(21);
                }

            }

        }
    }

    public void AddCompraIndice(int i) {
        globals.AddCompraUpgradeIndice(i);
    }

    public void AtivaPOPUP(bool temp, bool gold) {
        popUpAtivo = temp;
        // gold is passed through to choose which no-funds popup appears.
        if (temp)
            POPUPManager.instance.AtivaPopUpSemFundos(gold);
    }

    public void ResetCards() {
        for (int i = 0; i < allCards.Length; i++) {
            Cards card = allCards[i].GetComponent<Cards>();
            card.nivel = 0;
            // The shown level is one above the stored level, as in AtualizaCards.
            card.nivelAparente = 1;
        }
        globals.ResetPrecoUpgrades();
    }

    public GameObject GetCardIndice(int i) {
        return allCards[i];
    }

    public void AtualizaCards() {
        for (int i = 0; i < allCards.Length; i++) {
            int teste = GetNumeroComprasUpgradeIndice(i);
            // Cards 1, 7 and 8 are skipped and keep their current levels. Example: 3 purchases
            // give nivel 3 and nivelAparente 4; a count of zero or less gives 0 and 1.
            if (i != 1 && i != 7 && i != 8) {

                Cards card = allCards[i].GetComponent<Cards>();
                
                if (teste > 0) {
                    card.nivel = teste;
                    card.nivelAparente = teste + 1;
                } else {
                    card.nivel = 0;
                    card.nivelAparente = 1;
                }
                card.AtualizaCard();
            }

        }
        painel.SetActive(false);
    }

    public bool GetSegurancaAtivo() {
        return false;

    }

    public void TrocarSexo() {
        SoundsBehaviour.instance.PlaySomClickIcon();
        // The swap costs 15 emeralds; with fewer, the gender popup is closed and the no-funds
        // popup opens with gold set to false.
        if (GameGlobals.globalScript.GetEsmeraldasTotal() >= 15) {
            GameGlobals.globalScript.AddEsmeraldas(-15);
            if (GameGlobals.globalScript.sexoMasc) { //se a opcao era masculino, mudar pra feminino
                masc = false;
            } else if (!GameGlobals.globalScript.sexoMasc) {//se a opcao era feminino, mudar pra masculino
                masc = true;
            }



            GameGlobals.globalScript.sexoMasc = masc; //salvar o sexo na opcao desejada
            AtualizaCardSexoEscrito();

            // Loops up to the player's level but writes only indexes below 24, so at level 30
            // entries 0 to 23 of the new gender's list are marked known.
            for (int i = 0; i < GameController.controllerScript.GetLevelNewPlayer(); i++) { //ativar os status da fase automaticamente

                


                if (masc) {
                    if (i < 24)
                        MenuBehaviour.menuScript._statusMascConhecidos[i] = true;
                } else {
                    if (i < 24)
                        MenuBehaviour.menuScript._statusFemConhecidos[i] = true;
                }


            }
            MenuBehaviour.menuScript.reiniciarTrocaSexo = true;
            // Saving is skipped while the game is loading.
            if (!GameGlobals.globalScript.loading) {
                SaveLoad.saveLoadScript.Save();
                SaveLoad.saveLoadScript.StatusSave();

            }
            if (GameGlobals.globalScript.sexoMasc) {
                if(UnityAnalytics.instance != null) {
                    UnityAnalytics.instance.AddEventoTrocaSexo("Masculino");
                }
            } else {
                if (UnityAnalytics.instance != null) {
                    UnityAnalytics.instance.AddEventoTrocaSexo("Feminino");
                }
            }

            // Reloading the scene applies the new gender, and Comeco then picks the matching
            // sprite.
            Application.LoadLevel("Main");
        } else {
            POPUPManager.instance.DesativarPopUpTrocaSexo();
            AtivaPOPUP(true,false);
        }

    }

    public void AtualizaCardSexoEscrito() {
        // Reads the child named "Vantagem:" on card 8; the text is picked by language first, then
        // by gender.
        Text mudaTexto = allCards[8].transform.Find("Vantagem:").GetComponent<Text>();
        if (MenuBehaviour.menuScript.idiomaPort) {
            if (GameGlobals.globalScript.sexoMasc) {
                if (MenuBehaviour.menuScript.idiomaPort) {
                    mudaTexto.text = "Atual: Masculino";
                }

            } else {
             
                mudaTexto.text = "Atual: Feminino";
            }
        } else {
            if (GameGlobals.globalScript.sexoMasc) {

                mudaTexto.text = "Current: Male";

            } else {
                mudaTexto.text = "Current: Female";
            }
        }
    }

    public void DesativaScrollTutorial() {
        scroll.enabled = false;

    }

    public void AtivaScrollTutorial() {
        // Reactivates every card hidden by AtivaLojaUpgradesInPos before enabling scrolling again.
        for (int i = 0; i < allCards.Length; i++) {
            allCards[i].SetActive(true);
        }
        scroll.enabled = true;
    }

    public void CompraUpgradeLiberacaoMiner() {
    }
    public void AtualizaCardLiberacaoMiner() {

    }

    public void AtualizaCardLiberacaoMiner(bool eng) {

    }

}
