/*
 * Drives the main game screen's UI: gold, gold-per-second and emerald counters, scene arrows, the
 * new-miner reveal, the security timer, fever, magnet and cart effects, the God level display and
 * tutorial button locking. Start publishes the instance in the static uiController and finds
 * GameController, SoundsBehaviour and GameGlobals, which most methods then use. A new miner runs
 * as a chain of coroutines: NovoPLayer starts Co_AcendeLuz, which starts NovoPersonagemCounter,
 * which runs AnimaTaps and NovoPersonagemState for tempoNovoMiner seconds and then closes the
 * screen through ApagaNovoPlayerUI. Scene unlocking flows from AtivaSetaBaixo through the
 * novoCenario flag to Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIBehaviour : MonoBehaviour {

//  VARIÁVEIS DE CONTROLE
    const long Mi = 1000000; //m = 1E6
    const long Bi = 1000000000; //B = 1E9
    const long Tri = 1000000000000; //t = 1E12
    const long Quad = 1000000000000000; //q = 1E15
    /// <summary>
    /// Largest suffix divisor; 1E18 still fits in a long, whose maximum is about 9.22E18.
    /// </summary>
    const long Qui = 1000000000000000000; //u = 1E18

    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static UIBehaviour uiController;

    /// <summary>
    /// Buttons locked and unlocked by the tutorial methods; AtivaBotaoTutorialIndice indexes this
    /// array directly.
    /// </summary>
    public Button[] partesUI;

// PUBLIC VARIABLES
    //IMAGENS
    public Image contrateUI;
    public Sprite contrateMasc;
    public Sprite contrateFem;
    public Sprite contrateMasc_ING;
    public Sprite contrateFem_ING;

    public Sprite[] spritesUICarrinho;
    public Image spriteCarrinho;

    public Image spriteCarrinhoTuto;

    public SpriteRenderer spriteIma;

    public Image powerFeverEffect;
    public GameObject feverTexto;
    public GameObject interrogacaoFever;

    /// <summary>
    /// Recolored white by Acendefundo and black by ApagaFundo to flash the new-miner lights.
    /// </summary>
    public Image[] imagens = new Image[4];
    public Text texto_GPS;
    public Text texto_Gold;
    public Text texto_Esmeraldas;
    public Button botaoSeguranca;
    
    /// <summary>
    /// Alternated by AnimaTaps; index 0 is also the pose restored when the tap hint ends.
    /// </summary>
    public Sprite[] maoTaps = new Sprite[2];
    public GameObject novoMiner;
    public Text nomeNovoMiner; // ainda não está sendo utilizada no jogo atual
    public Image imagemMinerador;

    private AudioSource audio_SourceMiner;
    public GameObject mascaraLuz;
    /// <summary>
    /// Half of the new miner's GPS, set in NovoPLayer and added as gold on each tap in
    /// NovoPersonagemState.
    /// </summary>
    private float tempGPS;
    public GameGlobals globalsBehaviour;
    private Color corInicial;
    
    /// <summary>
    /// Seconds the light stays on per flash in Co_AcendeLuz; tempoEspera is the dark pause after
    /// each flash.
    /// </summary>
    private float tempoLigada = 0.025f;
    private float tempoEspera = 0.15f;
    /// <summary>
    /// Set true by Update whenever it moves the scene because of a pending novoCenario.
    /// </summary>
    [HideInInspector] public bool moveuCenarioPqNovo;
    /// <summary>
    /// Flashes left in Co_AcendeLuz; counted down there and reset to 3 by ApagaNovoPlayerUI so the
    /// next reveal flashes again.
    /// </summary>
    private short vezesLigar = 3;
    private Outline borda;

    // DURAÇÃO DO TIMER PARA O NEW MINER
    public float tempoNovoMiner;

    public Image TapHand;
    public Image PowerBar;

    //Texto Paleta
    public Text tempoSegurancaRestante;

    /// <summary>
    /// Raised by AtivaSetaBaixo when the allowed scene grows; Update consumes it and
    /// VerificaNovoCenario reads it.
    /// </summary>
    public bool novoCenario;

    // IMAGE DAS SETAS INDICANDO CENÁRIO NOVO
    public GameObject setaCima;
    public GameObject setaBaixo;

    public GameObject imagemDuende;
    public GameObject imagemSeguranca;
    public GameObject imagemIma;

    public GameObject dobroX2;

    //RECEBE O FADE PRETO
    public Image fadeSeguranca;
    public Image efeitoRecriarUniverso;

    public bool setaCimaBool;
    public bool setaBaixoBool;

    public GameObject nova_luz;
    public float velocidadeScaleDown;
    public UI_NewMinerTap minerScript;
    /// <summary>
    /// Highest scene index the best miner unlocks, from 0 to 4, written by GetCenarioPermitido.
    /// </summary>
    public int cenarioPermitido;

    // OUTROS SCRIPTS
    private SoundsBehaviour soundController;
    private PersonagensContainer pc;
    private GameController gameController;
    private Animator animatorNovoPlayer;

    private string caminho_audio;

    // SPRITE PARA ATIVAR O RECRIAR UNIVERSO QUANDO CENARIO FOR O 4
    public GameObject recriarUniversoIcone;

    public GameObject levelsGod;
    public Image[] bolasGod = new Image[3];
    public Sprite bolaAcesa;
    public Sprite bolaApagada;

    // OBJETO PAI DAS BOLAS DO GOD
    public GameObject bolasPai;

    /// <summary>
    /// Index 0 is used for Portuguese and index 1 for English in NovoPLayer.
    /// </summary>
    public Sprite[] placasCimaNewMiner = new Sprite[2];
    public Image placaCimaNovoMiner;

    public GameObject novoMinerAnimCenario;

    public Image nomeNovoMinerImagem;
    /// <summary>
    /// Indexed by the miner level in NovoPLayer, so a level must be below each array's length.
    /// </summary>
    public Sprite[] nomesMinersMasc = new Sprite[24];
    public Sprite[] nomesMinersMascING = new Sprite[24];
    public Sprite[] nomesMinersFem = new Sprite[24];
    public Sprite[] nomesMinersFemING = new Sprite[24];

    // INICIALIZAÇÃO
    private void Start() {
        // Publishing the instance first lets other scripts reach it through uiController.
        uiController = this;
        gameController = FindObjectOfType(typeof(GameController)) as GameController;
        // GameController must be found before this line, since the XML path comes from it.
        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
        soundController = FindObjectOfType(typeof(SoundsBehaviour)) as SoundsBehaviour;
        globalsBehaviour = FindObjectOfType(typeof(GameGlobals)) as GameGlobals;

        // Both calls need gameController and globalsBehaviour, hence they come after the lookups.
        AtualizaPowerbar();
        EscreveEsmeraldas();
    }

    // LOOP
    private void Update () {
        // ATUALIZA CENARIO SE TIROU ALGO DO LUGAR
        if(novoCenario && gameController.GetGameState() == GameStates.INGAME) {
            // Cleared before acting so the scene change runs once per flag.
            novoCenario = false;
            // In scene 3, if the universe has not been recreated, the God-found popup is queued
            // alongside the move.
            if(GameController.controllerScript.GetCenarioAtual() == 3 && MenuBehaviour.menuScript != null && MenuBehaviour.menuScript._statusRecriado == 0) {
                StartCoroutine(POPUPGodDescobero());
            }
            moveuCenarioPqNovo = true;
            // Same call SobeCenario makes, but without its moving-scene guard.
            gameController.MudaCenario(true);
            
        }
    }

    /// <summary>
    /// Picks one of four sprites by gender and by the Portuguese-language flag.
    /// </summary>
    public void TrocaImagemContrate(bool masculino) {
        if(masculino) {
            if(MenuBehaviour.menuScript.idiomaPort) {
                contrateUI.sprite = contrateMasc;
            }else {
                contrateUI.sprite = contrateMasc_ING;
            }
        }else {
            if(MenuBehaviour.menuScript.idiomaPort) {
                contrateUI.sprite = contrateFem;
            }else {
                contrateUI.sprite = contrateFem_ING;
            }
        }
    }

    public IEnumerator POPUPGodDescobero() {
        // The popup appears two seconds after the scene change starts.
        yield return new WaitForSeconds(2f);
        string temp = string.Empty;
        if (MenuBehaviour.menuScript.idiomaPort) {
            temp = "Parabéns! Você descobriu um ser supremos. Continue evoluindo-o para uma surpresa!";
        }else {
            temp = "Congratulations! You found a Supreme Being. Continue to evolve for a surprise!";
        }
        POPUPManager.instance.AtivaPopUpBoa(temp);
    }

    public void EscreveGold(double GoldTotal) {
        string tempo = string.Empty;;

        // Thresholds are checked in rising order, so the last one met sets the suffix;
        // 2,500,000,000 gives " Bi" and 2.5, shown as "2.500 Bi".
        if(GoldTotal >= Mi) {
            tempo = " Mi";
            double temp = GoldTotal / Mi;

            if(GoldTotal >= Bi) {
                tempo = " Bi";
                temp = GoldTotal / Bi;
            }
            if(GoldTotal >= Tri) {
                tempo = " Tri";
                temp = GoldTotal / Tri;
            }
            if(GoldTotal >= Quad) {
                tempo = " Qua";
                temp = GoldTotal / Quad;
            }
            if(GoldTotal >= Qui) {
                tempo = " Qui";
                temp = GoldTotal / Qui;
            }
            texto_Gold.text = string.Format("{0: ###,###,###,###,###,###,##0.000} {1}", temp, tempo);
        } else {
            
            // Below a million the raw value is shown with one decimal, e.g. 12345.67 becomes
            // "12,345.7".
            texto_Gold.text = string.Format("{0: ###,###,##0.0}", GoldTotal);
        }
    }

    /// <summary>
    /// Same suffix scheme as EscreveGold with one decimal, plus a per-second unit chosen by
    /// language.
    /// </summary>
    public void EscreveGPS(double GPSTotal) {
        string tempo = string.Empty;;
        double temp = 0;
        string tempo2 = string.Empty;

        if(MenuBehaviour.menuScript.idiomaPort) {
            tempo2 = " Ouros/seg.";
        }else {
            tempo2 = " Golds/sec.";
        }

        if(GPSTotal >= Mi) {
            tempo = " Mi";
            temp = GPSTotal / Mi;

            if(GPSTotal >= Bi) {
                tempo = " Bi";
                temp = GPSTotal / Bi;
            }
            if(GPSTotal >= Tri) {
                tempo = " Tri";
                temp = GPSTotal / Tri;
            }
            if(GPSTotal >= Quad) {
                tempo = " Qua";
                temp = GPSTotal / Quad;
            }
            if(GPSTotal >= Qui) {
                tempo = " Qui";
                temp = GPSTotal / Qui;
            }
            
            texto_GPS.text = string.Format("{0: ###,###,###,###,##0.0} {1} {2}", temp, tempo, tempo2);
        } else {
            // Below a million up to two decimals are kept, e.g. 3.25 shows "3.25 Golds/sec." in
            // English.
            texto_GPS.text = string.Format("{0: ###,###,###,##0.0#} {1}", GPSTotal, tempo2);
        }
    }


    // APAGA O NOVO PLAYER UI
    public void ApagaNovoPlayerUI() {
        // Undoes what NovoPLayer and Co_AcendeLuz set up: restores music, reshows the light mask
        // and hides the reveal panel.
        soundController.VoltaSomBG();
        gameController.ApagaUINovoPLayer();
        mascaraLuz.SetActive(true);
        novoMiner.SetActive(false);
        vezesLigar = 3;
        GameGlobals globals = FindObjectOfType(typeof(GameGlobals)) as GameGlobals;
        // Resumes GPS counting once the reveal closes.
        globals.SetInicioContagemGPS(true);
    }

    /// <summary>
    /// level indexes the four name-sprite arrays and pc.listaPersonagens, so it must be valid for
    /// both.
    /// </summary>
    public IEnumerator NovoPLayer(int level) {

        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml()); // RECARREGA XML PARA EVITAR ERRO NO CARREGAMENTO DO CLIPE DE AUDIO

        // StartCoroutine runs Co_AcendeLuz up to its first wait at once, so the flashing begins
        // before the sprites below are assigned.
        StartCoroutine(Co_AcendeLuz());
        soundController.MutaSomBG();
        novoMiner.SetActive(true);

        if (GameGlobals.globalScript.sexoMasc) {
            if (MenuBehaviour.menuScript.idiomaPort) {
                nomeNovoMinerImagem.sprite = nomesMinersMasc[level];
                placaCimaNovoMiner.sprite = placasCimaNewMiner[0];
            } else {
                nomeNovoMinerImagem.sprite = nomesMinersMascING[level];
                placaCimaNovoMiner.sprite = placasCimaNewMiner[1];
            }
        } else {
            if (MenuBehaviour.menuScript.idiomaPort) {
                nomeNovoMinerImagem.sprite = nomesMinersFem[level];
                placaCimaNovoMiner.sprite = placasCimaNewMiner[0];
            } else {
                nomeNovoMinerImagem.sprite = nomesMinersFemING[level];
                placaCimaNovoMiner.sprite = placasCimaNewMiner[1];
            }
        }

        // Sprite, animator and audio clip all come from the same character entry, loaded through
        // GameController.
        imagemMinerador.sprite = gameController.GetSpriteLoader(pc.listaPersonagens[level].caminho_Sprite);

        caminho_audio = pc.listaPersonagens[level].caminho_Audio;

        tempGPS = pc.listaPersonagens[level].GPS / 2;

        animatorNovoPlayer = imagemMinerador.gameObject.GetComponent<Animator>();
        animatorNovoPlayer.runtimeAnimatorController = gameController.GetAnimatorLoader(pc.listaPersonagens[level].caminho_Animator);

        audio_SourceMiner = imagemMinerador.gameObject.GetComponent<AudioSource>();
        AudioClip clipTemp = gameController.GetAudioLoader(caminho_audio);
        audio_SourceMiner.clip = clipTemp;

        // Setup is done in one frame; the rest of the reveal is driven by the Co_AcendeLuz chain.
        yield return null;
    }

    /// <summary>
    /// With vezesLigar at 3 this gives three flashes of 0.025 s on and 0.15 s off, then leaves the
    /// light on and hands over to NovoPersonagemCounter.
    /// </summary>
    public IEnumerator Co_AcendeLuz() {
        ApagaFundo();
        soundController.PlaySomNewPlayer();
        while(vezesLigar > 0) {
            nova_luz.SetActive(true);
            // Acendefundo runs before the decrement, so all three loop flashes buzz; the final
            // call after the loop sees 0 and stays silent.
            Acendefundo();
            vezesLigar --;
            yield return new WaitForSeconds(tempoLigada);
            nova_luz.SetActive(false);
            ApagaFundo();
            yield return new WaitForSeconds(tempoEspera);
            yield return null;
        }

        nova_luz.SetActive(true);
        Acendefundo();
        StartCoroutine(NovoPersonagemCounter());
    }

    /// <summary>
    /// Runs until NovoPersonagemCounter stops it; it never exits by itself.
    /// </summary>
    public IEnumerator NovoPersonagemState() {
        float contadorTemp = 0;
        while(true) {
            contadorTemp += Time.deltaTime;
            if(Input.GetMouseButtonDown(0)) {
                // Each tap pays tempGPS, half the miner's GPS, e.g. a miner with GPS 10 pays 5
                // gold per tap.
                globalsBehaviour.AddGold(tempGPS);
                // A second tap within 0.15 s of the previous one asks for the faster animation.
                if (contadorTemp < 0.15f && Input.GetMouseButtonDown(0) == true) {
                    AnimaMinerandoNovoPlayer(true, 0.5f);
                } else {
                    AnimaMinerandoNovoPlayer(true, 0.2f);
                }
                contadorTemp = 0f;
            }else if(contadorTemp > 0.25f) {
                AnimaMinerandoNovoPlayer(false, 1);
                contadorTemp = 0f;
            }
            yield return 0;
        }
    }

    public IEnumerator NovoPersonagemCounter() {
        // The mask fade, tap hint and tap handling all run in parallel for tempoNovoMiner seconds.
        StartCoroutine(ApagaMascara()); //PRIMEIRO FADE IN
       
        //ANIMA OS TAPS PARA O COMEÇO DO JOGO
        Coroutine co = StartCoroutine(AnimaTaps());
        Coroutine couter = StartCoroutine(NovoPersonagemState());
        yield return new WaitForSeconds(tempoNovoMiner);       
        StopCoroutine(co);

        // RETORNA ESTADO DA MAO TAP À POSIÇÃO ORIGINAL
        TapHand.gameObject.SetActive(false);
        // AnimaTaps moves the hand in world space, so it is put back at a fixed local position
        // before the next reveal.
        TapHand.transform.localPosition = new Vector3(185f, 68f, 0f);
        TapHand.sprite = maoTaps[0];

        // VERIFICA TUTORIAL
        if(GameController.controllerScript.tutorial) {
            //VERIFICA NOVO MINER GENERICO
            if(TutorialManager.instance.indiceTutorial == 9) {
                TutorialManager.instance.ConfirmaTuto(9);
            //VERIFICA NOVO MINER ESTRELA
            }else if(GameController.controllerScript.GetLevelNewPlayer() == 4) {
                if(!SegurancaBehaviour.segurancaCards.ativo) {
                    TutorialManager.instance.ConfirmaTuto(18);
                } else {
                    TutorialManager.instance.ConfirmaTuto(23);
                }
                //VERIFICA NOVO MINER ESTRELA AMARELA
            } else if(GameController.controllerScript.GetLevelNewPlayer() == 6) {
                TutorialManager.instance.ConfirmaTuto(29);
            }
        }

        
        // ATIVA O POPUP DE AVALIAR O APP
        if(GameController.controllerScript.GetLevelNewPlayer() == 8 && !MenuBehaviour.menuScript.avaliouApp && !MenuBehaviour.menuScript.depoisAppRate) {
            POPUPManager.instance.AtivarPopUpAvalieApp(0.7f);
        }

        // PARA COROUTINES
        StopCoroutine(couter);

        ApagaNovoPlayerUI();
        if(!GameGlobals.globalScript.loading) {
            // Progress is saved after each reveal except while a load is in progress.
            SaveLoad.saveLoadScript.Save();
        }
        yield return null;
    }

    // ANIMA MINERANDO
    public void AnimaMinerandoNovoPlayer(bool temp, float speed) {
        // speed only chooses between the two audio modes below; the animator multiplier is always
        // reset to 1.
        animatorNovoPlayer.SetFloat("MultiplicadorUI", 1f);// RETORNA PARA CONDIÇÃO NORMAL

        // 0.5 gives full volume with looping off; 0.2 is not above the threshold, so it gives half
        // volume with looping on.
        if(speed > 0.2f) {
            minerScript.DobraVolume();
            minerScript.SetMaisRapido(true);
        } else {
            minerScript.VoltaVolume();
            minerScript.SetMaisRapido(false);
        }

        animatorNovoPlayer.SetBool("UI", temp);
    }

    public void ActiveLuzFundo(bool temp) {
    }

    public void SetBoolCliqueRapido(bool temp) {
    }

    public void PlaySomMinerUI() {
            // Plays the clip NovoPLayer assigned to the miner's AudioSource.
            audio_SourceMiner.PlayDelayed(0.1f);
    }

    // EFEITO DE LIGAR AS LUZES
    public void Acendefundo() {
        for(int a = 0; a < imagens.Length; a++) {
            imagens[a].color = Color.white;
        }

        // vezesLigar above zero means a flash inside Co_AcendeLuz, which is the only case that
        // buzzes.
        if(vezesLigar > 0) {
            soundController.PlayBuzzSound();
        }
    }

    // ANIMA A MÃO INDICANDO OS TAPS
    public IEnumerator AnimaTaps() {
        TapHand.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        // Each 0.2 s cycle drops the hand 0.25 world units with the second sprite, then lifts it
        // back with the first.
        Vector3 deslocamento = new Vector3(0f, -0.25f, 0f);
        bool primeiro = true;
        while(true) {
            // The first pass skips the lift because the hand starts at rest.
            if(primeiro) {
                primeiro = false;
            } else {
                TapHand.gameObject.transform.position -= deslocamento;
            }
            TapHand.sprite = maoTaps[0];
            yield return new WaitForSeconds(0.1f);
            TapHand.gameObject.transform.position += deslocamento;
            TapHand.sprite = maoTaps[1];
            yield return new WaitForSeconds(0.1f);
        }
    }

    //EFEITO DE APAGAR A LUZ
    public void ApagaFundo() {
        for(int a = 0; a < imagens.Length; a++) {
            imagens[a].color = Color.black;
        }
    }

    // FADE DA MÁSCARA DE LUZ
    public IEnumerator ApagaMascara() {
        Image imagemMascara = mascaraLuz.GetComponent<Image>();
        Color alpha1 = imagemMascara.color;
        // Runs a fixed 200 frames, so duration depends on frame rate; at 60 fps alpha reaches 0
        // after about 46 frames.
        for(int i = 0; i < 200; i++) {
            alpha1.a -= 1.3f * Time.deltaTime;
            imagemMascara.color = alpha1;
            yield return null;
        }
        // Alpha is restored to opaque before hiding, so the mask is full again when
        // ApagaNovoPlayerUI reactivates it.
        alpha1.a = 1;
        imagemMascara.color = alpha1;
        mascaraLuz.SetActive(false);
        yield return null;
    }

    public void AtivaSetas(bool temp) {
        if(temp) {
            // AtivaSetaBaixo may raise novoCenario instead of showing the arrow.
            AtivaSetaBaixo();
            AtivaSetaCima();
        } else {
            setaCima.SetActive(false);
            setaBaixo.SetActive(false);
        }
    }

    public void AtivaSetaCima() {
        // The up arrow is hidden only in scene 0.
        if(gameController.GetCenarioAtual() != 0) {
            setaCima.SetActive(true);
        } else {
            setaCima.SetActive(false);
        }
    }

    public void AtivaSetaBaixo() {
        int tempCenario = cenarioPermitido;
        // GetCenarioPermitido(true, …) also writes cenarioPermitido itself; the old value is kept
        // in tempCenario for the comparison.
        cenarioPermitido = GetCenarioPermitido(true, 0);
        // E.g. allowed was 0 and the best miner reaches level 7: allowed becomes 1, novoCenario is
        // raised and the arrow is left unchanged on this call.
        if(tempCenario < cenarioPermitido) {
            novoCenario = true;
        }else if(gameController.GetCenarioAtual() != 4 && gameController.GetCenarioAtual() < cenarioPermitido) {
            setaBaixo.SetActive(true);
        }else {
            setaBaixo.SetActive(false);
        }
    }

    // SOBE CENÁRIO
    public void SobeCenario() {
        // Ignored while a scene move is running or outside INGAME.
        if(!gameController.GetMovendoCenario() && gameController.GetGameState() == GameStates.INGAME)
            gameController.MudaCenario(true);
    }
    // DESCE CENÁRIO
    public void DesceCenario() {
            if(!gameController.GetMovendoCenario() && gameController.GetGameState() == GameStates.INGAME)
                gameController.MudaCenario(false);
    }

   public void AtualizaPowerbar() {
       // Fills by merges done over merges needed for fever, e.g. 3 of 10 gives 0.3.
       PowerBar.fillAmount = (1f / gameController.GetNumeroMergesFever() * gameController.GetNumeroMergesFeitos());

    }

    public void EscreveEsmeraldas() {
        texto_Esmeraldas.text = globalsBehaviour.GetEsmeraldasTotal().ToString();
    }

    /// <summary>
    /// With playerMaisAlto the best unlocked level is used and stored; otherwise playerQualquer is
    /// only mapped and returned.
    /// </summary>
    public int GetCenarioPermitido(bool playerMaisAlto, int playerQualquer) {
        int tempNumero;
        if(playerMaisAlto) {
            tempNumero = gameController.GetLevelNewPlayer();
        }else {
            tempNumero = playerQualquer;
        }
        int tempCenario = 0;
        // Levels 1 to 6 map to 0, 7 to 12 to 1, 13 to 18 to 2, 19 to 24 to 3 and 25 or more to 4;
        // 0 or negative stays 0.
        if(tempNumero > 0 && tempNumero <= 6) {
            tempCenario = 0;
        }else if(tempNumero >= 7 && tempNumero <= 12) {
            tempCenario = 1;
        }else if(tempNumero >= 13 && tempNumero <= 18) {
            tempCenario = 2;
        }else if(tempNumero >= 19 && tempNumero <= 24) {
            tempCenario = 3;
        }else if(tempNumero >= 24) {
            tempCenario = 4;
        }

        if(playerMaisAlto) {
            cenarioPermitido = tempCenario;
        }
        // Any scene above 0 schedules a check for achievement 15 while it is still not done.
        if(tempCenario > 0 && AchievementsManager.instance != null && AchievementsManager.instance.conquistasCompletas.Length > 0 && !AchievementsManager.instance.GetConquistaFeita(15)) {
            StartCoroutine(VerificaNovoCenario());
        }
        return tempCenario;
    }

    public IEnumerator VerificaNovoCenario() {
        // Waiting to frame end lets a scene change raised in the same call chain show up in
        // novoCenario first.
        yield return new WaitForEndOfFrame();
        // The achievement is granted only when no scene change is pending at that moment.
        if (!novoCenario) {
            AchievementsManager.instance.AddConquistaFeita(15);
        }
    }

    public void AtivaPopUpSemEspaco() {
        POPUPManager.instance.AtivarPopUpSemEspaco();
    }

    public void AtivaDuende() {
        imagemDuende.SetActive(true);

    }

    public void DesativaDuende() {
        imagemDuende.SetActive(false);
    }

    public void AtivaSeguranca(System.DateTime horaComeco, System.DateTime horafim) {
        tempoSegurancaRestante.gameObject.SetActive(true);
        imagemSeguranca.SetActive(true);
        // ATIVA IMAGEM DE SEGURANÇA E DESATIVA BOTÃO
        StartCoroutine(AtualizaFadeSeguranca(horaComeco, horafim));
        // Locks the gold buy button of the second upgrade card while security runs.
        Button temp = Loja_Upgrades.upgradeScript.allCards[1].transform.FindChild("Gold_Comprar").GetComponent<Button>();
        temp.interactable = false;
    }
    public void DesativaSeguranca() {
        imagemSeguranca.SetActive(false);
        botaoSeguranca.interactable = true;
        tempoSegurancaRestante.gameObject.SetActive(false);
    }

    // POE O TEXTO DO TEMPO RESTANTE E ATIVA O FADE PRETO NA TELA
    public IEnumerator AtualizaFadeSeguranca(System.DateTime horaComeco, System.DateTime horarioFim) {
        // Refreshes once per second and ends at the first check where security is no longer
        // active.
        while(true) {
            if(SegurancaBehaviour.segurancaCards.ativo) {
                DateTime agora = DateTime.Now;
                TimeSpan diferencaTexto = horarioFim.Subtract(agora);
                if(MenuBehaviour.menuScript.idiomaPort) {
                    // Hours is the hour component only, so whole days are not shown in the text.
                    tempoSegurancaRestante.text = diferencaTexto.Hours.ToString() + "h " +
                    diferencaTexto.Minutes.ToString() + "min " +
                    diferencaTexto.Seconds.ToString() + "seg";
                }else {
                    tempoSegurancaRestante.text = diferencaTexto.Hours.ToString() + "h " +
                    diferencaTexto.Minutes.ToString() + "min " +
                    diferencaTexto.Seconds.ToString() + "sec";
                }

                // Once the end time has passed, the security card is told to switch itself off.
                if(System.DateTime.Compare(agora, horarioFim) > 0) {
                    SegurancaBehaviour.segurancaCards.DesativaSeguranca();
                }
                yield return new WaitForSeconds(1f);
            } else {
                break;
            }
        }
    }
    
    public void MudaUiCarrinho(int temp) {
        // temp indexes spritesUICarrinho; the tutorial copy is kept in step only during the
        // tutorial.
        spriteCarrinho.sprite = spritesUICarrinho[temp];
        if(GameController.controllerScript != null && GameController.controllerScript.tutorial) {
            spriteCarrinhoTuto.sprite = spritesUICarrinho[temp];
        }
    }

    // BALANÇA O CARRINHO DO ENTREGADOR
    public IEnumerator BalancaCarrinho() {
        float tremedeira = 2.5f;
        float decair = 1;
        Transform carro = spriteCarrinho.gameObject.transform;
        // Runs while the delivery cart is full, checked every frame.
        while(EntregadorMiner.entregaController.CheckIfCheio()) {
            if(tremedeira > 0) {
                // The cart jumps to a random local offset within a radius that shrinks by 1 per
                // second, from 2.5 to 0, then restarts at 2.
                carro.localPosition = UnityEngine.Random.insideUnitSphere * tremedeira;
                tremedeira -= Time.deltaTime * decair;
            } else {
                tremedeira = 2f;
            }
            yield return 0;
        }
    }

    // SPRITE IMA
    public IEnumerator AtivaSpriteIma(Vector3 pos) {
        float alfa = 1;
        spriteIma.gameObject.SetActive(true);
        spriteIma.gameObject.transform.position = pos;
        // Alpha drops 0.4 per second, so the fade lasts about 2.5 s.
        while(alfa > 0) {
            alfa -= Time.deltaTime * 0.4f;
            Color tempColor = spriteIma.color;
            tempColor.a = alfa;
            spriteIma.color = tempColor;
            yield return 0;
        }
        // Color, position and active state are reset so the next call starts from a clean sprite.
        spriteIma.color = Color.white;
        spriteIma.gameObject.transform.position = Vector3.zero;
        spriteIma.gameObject.SetActive(false);
    }

    // ATIVA A IMAGEM GLOBAL QUE MOSTRA O ESTADO DO IMÃ
    public void AtivaImaUI(bool ima, bool imaAtivo) {
        Image imgControl = imagemIma.GetComponent<Image>();
        Color tempColor = imgControl.color;

        // When ima is on, active shows full alpha with the first child hidden; inactive shows half
        // alpha with that child shown.
        if(ima) {
            imagemIma.SetActive(true);
            if(imaAtivo) {
                tempColor.a = 1;
                imagemIma.transform.GetChild(0).gameObject.SetActive(false);
            } else {
                tempColor.a = 0.5f;
                imagemIma.transform.GetChild(0).gameObject.SetActive(true);
            }
            imgControl.color = tempColor;
        }else {
            imagemIma.SetActive(false);
        }
    }

    // EFEITO BORDAS PISCANDO VERMELHAS PARA INDICAR QUE O FEVER ATIVADO
    public IEnumerator AtivaEfeitoFever() {
        Color tempColor = powerFeverEffect.color;
        float controle = 0f;
        float velocidade = 3f;
        // Alpha ping-pongs between 0 and 1 at 3 per second, about a third of a second each way,
        // for as long as the power bar moves.
        while(GameController.controllerScript.movendoPowerBar) {
            if(controle <= 0f) {
                controle = 0f;
                velocidade = 3f;
            }else if(controle >= 1f) {
                controle = 1f;
                velocidade = -3;
            }
            // The clamp runs before the step, so alpha can pass 0 or 1 by one frame's step before
            // turning.
            controle += Time.deltaTime * velocidade;
            tempColor.a = controle;
            powerFeverEffect.color = tempColor;
            yield return 0;
        }
        // TORNA A COLOCAR A IMAGEM INVISÍVEL
        tempColor.a = 0f;
        powerFeverEffect.color = tempColor;
    }

    public IEnumerator InterrogacaoFever() {
        feverTexto.SetActive(true);
        interrogacaoFever.SetActive(true);
        // Waits frame by frame for the power bar to stop; the text then lingers 0.6 s after the
        // question mark.
        while(gameController.GetMovendoPowerBar()) {
            yield return 0;
        }
        interrogacaoFever.SetActive(false);
        yield return new WaitForSeconds(0.6f);
        feverTexto.SetActive(false);
    }

    // ATIVA DOBRO x2
    public void AtivaDobrox2(bool temp) {
        dobroX2.SetActive(temp);
    }

    //RECARREGA PCS, POR EXEMPLO QUANDO O USUÁRIO TROCAR A FORMA FÍSICA DO PERSONAGEM
    public void RecarregaPCS() {
        // Reloads the character list so later reveals use the current character data.
        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
    }




    // DESATIVA TODOS OS BOTÕES, POIS QUANDO ESTIVER A TUTORIAL, O USUÁRIO PODE MEXER APENAS NO BOTÃO QUE FOI INDICADO PARA A HORA EM QUE ESTÁ O TUTORIAL
    public void DesativaBotoesTutorial() {
        for (int i = 0; i < partesUI.Length; i++) {
            partesUI[i].interactable = false;
        }
    }
    
    //ATIVA TODOS OS BOTÕES DA UI
    public void AtivaTodosBotoesTutorial() {
        for(int i = 0; i < partesUI.Length; i++) {
            partesUI[i].interactable = true;
        }
    }

    // ATIVA BOTÃO ESPECÍFICO PELO INDICE
    public void AtivaBotaoTutorialIndice(int indice) {
        // indice must be a valid index into partesUI.
        partesUI[indice].interactable = true;
    }


    // METODO PARA ATIVAR/DESATIVAR RECRIAR UNI DISPONIVEL APENAS NO 5 CENARIO
    public void AtivaRecriarUniverso(bool temp) {
        if (temp) {
            if (GameController.controllerScript.temGod) {
                // The icon state only changes once the God exists and is above level 3; otherwise
                // it is left as it was.
                if (GodsBehaviour.godScript.levelAtual > 3) {
                    // The icon shows only in scene 4.
                    if (GameController.controllerScript.GetCenarioAtual() == 4) {
                        recriarUniversoIcone.SetActive(true);
                    } else {
                        recriarUniversoIcone.SetActive(false);
                    }
                }
            }
        } else {
            recriarUniversoIcone.SetActive(false);
        }
    }

    // METODO PARA ATIVAR O TEXTO COM O LEVEL DO GOD
    public void AtivaEscritaUILevelGod() {
        // Outside scene 4 nothing changes; this method never hides the text.
        if(GameController.controllerScript.GetCenarioAtual() == 4) {
            levelsGod.SetActive(true);
        }
    }

    public void AtualizaEscritoLevelsGod(int level) {
        // Expects a child named "Text" under levelsGod.
        Text tempTexto = levelsGod.transform.Find("Text").gameObject.GetComponent<Text>();
        tempTexto.text = "Level: " + level.ToString();
    }

    public void AtualizaEscritoLevelsGod() {
        Text tempTexto = levelsGod.transform.Find("Text").gameObject.GetComponent<Text>();
        // Shows one less than levelAtual, e.g. levelAtual 5 shows "Level: 4".
        int tempLevel = GodsBehaviour.godScript.levelAtual - 1;
        tempTexto.text = "Level: " + tempLevel.ToString();
    }

    // DESATIVA A ESCRITA DO LEVEL DO GOD
    public void DesativaLevelsGod() {
        levelsGod.SetActive(false);
    }

    // ACENDE AS BOLAS
    public void AtivaBolaGod(int indice) {
        // indice must be within bolasGod, which starts with three entries.
        bolasGod[indice].sprite = bolaAcesa;
    }

    // ACENDE TODAS AS BOLAS
    public void AtivaTodasBolasGold() {
        for (int i = 0; i < bolasGod.Length; i++) {

            bolasGod[i].sprite = bolaAcesa;
        }
    }

    // APAGA TODAS AS BOLAS
    public void DesativaTodasBolasGod() {
        for (int i = 0; i < bolasGod.Length; i++) {

            bolasGod[i].sprite = bolaApagada;
        }
    }

    // ATIVA O OBJETO PAI DAS BOLAS GOD
    public void AtivaBolasPai(bool tempS) {
        bolasPai.SetActive(tempS);
    }
}
