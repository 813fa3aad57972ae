/*
 * Shows and hides the game's modal pop-ups (tutorial steps, missing funds, no space, gold bonus,
 * time travel, sex choice, exit, recreate universe, rewards, error messages, app rating, restart
 * guarantee) and the achievement banner along the top. Most show methods play a sound, set
 * PopUpAtivo, enable the antiRay blocker, fire a named Animator trigger and switch the panel on
 * two frames later through AtivaObjeto; each matching close method clears those again. PopUpAtivo
 * is the shared flag that the waiting coroutines poll, so a congratulation or rating pop-up waits
 * until the current one is closed. Every user-facing text is picked in Portuguese or English from
 * MenuBehaviour.menuScript.idiomaPort.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class POPUPManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static POPUPManager instance;
	public Text textoTutorial;
	public Text textoOPS;
	public Text textoGoldBonus;
	public Text textoAviso;
	public Text textoOpsGeral;

	public GameObject popUpTutorial;
	/// <summary>
	/// Blocker enabled by every show method and disabled by every close method.
	/// </summary>
	public GameObject antiRay;
	public GameObject popUpSemGold;
	public GameObject popUpSemEspaco;
	public GameObject popUpGoldBonus;
	public GameObject popUpTimeTravel;
	public GameObject popUpSexo;
	public GameObject popUpSair;
	public GameObject popUpRecriarUniverso;
	public GameObject popUpBoa;
	public GameObject popUpTrocaSexo;
	public GameObject popUpReiniciarJogo;
	/// <summary>
	/// Extra overlays for specific tutorial steps: the gold one goes with the missing-funds pop-up
	/// during the tutorial, the others with steps 16, 17/33 and 28.
	/// </summary>
	public GameObject antiRayTutoGold;
	public GameObject antiRayTutoTrilho;
	public GameObject antiRayTutoCarro;
	public GameObject antiRaySeta;

	public GameObject popUpOpsGeral;
	public GameObject popUpAvalieApp;
	public GameObject popUpGarantiaReiniciar;

	/// <summary>
	/// Animator on this same GameObject, fetched in Start; each pop-up has its own trigger name.
	/// </summary>
	private Animator _anim;
	public Animator _animConquista;

	/// <summary>
	/// Tutorial step last shown; DesativaPOPUPTutorial passes it back to
	/// TutorialManager.ConfirmaTuto.
	/// </summary>
	private int indiceTuto;

	/// <summary>
	/// Set to true only by AvaliarApp when it opens the store page.
	/// </summary>
	public bool saiuPOPUPLoja;

	/// <summary>
	/// Index 0 is the default tutorial background; 1 and 2 are used only for step 1 in Portuguese,
	/// chosen by sexoMasc.
	/// </summary>
	public Sprite[] tutorialFundo = new Sprite[3];
	public Image tutorialFundoImagem;

	/// <summary>
	/// Index 0 backs the free-text error pop-up; the connection overload picks a language-specific
	/// entry instead.
	/// </summary>
	public Sprite[] opsFundo = new Sprite[2];
	public Image opsGeralImagemFundo;

	/// <summary>
	/// True while a pop-up is open; coroutines in this class spin on it to queue their own pop-ups.
	/// </summary>
	public bool PopUpAtivo;
	/// <summary>
	/// True only between AtivaPopUpSair and DesativarPopUpSair.
	/// </summary>
	public bool PopUpSairAtivo;
	/// <summary>
	/// When true, closing the error pop-up reloads the "Main" scene.
	/// </summary>
	public bool bugCrash;

	public Text tutoGoldText;
	public Text tutoGPSText;

	public Image imagemPopUpSairShop;
	public Text textoReiniciar;
	public Text precoShop;
	/// <summary>
	/// Indexed like MenuBehaviour.menuScript.itensCompradosShop; precos is shown with "R$ " in
	/// Portuguese, precosING with "$ " in English.
	/// </summary>
	public Sprite[] imagensShop = new Sprite[6];
	public float[] precos = new float[6];
	public float[] precosING = new float[6];

	public GameObject conquistaTopo;
	/// <summary>
	/// Four sprites, shown on the banner only in Portuguese and only for four achievement objects
	/// matched by name.
	/// </summary>
	public Sprite[] conquistasImagens;

	// Use this for initialization
	void Start () {
		instance = this;
		_anim = GetComponent<Animator> ();


		StartCoroutine (Comeco ());
	}

	/// <summary>
	/// Runs once from Start. The sex choice opens only when the tutorial is on, its step is 0 and
	/// no sex was chosen yet. While recreating, it waits each frame until RecriarManager.instance
	/// is gone and then half a second more before queuing the congratulation. Otherwise, after a
	/// sex-change restart, it clears the flag before granting achievement 10, so the award happens
	/// only once per restart.
	/// </summary>
	public IEnumerator Comeco(){
		yield return new WaitForSeconds (0.5f);
		//Verificar se o sexo foi escolhido, de acordo com o tutorial.
		if(GameController.controllerScript.tutorial && (TutorialManager.instance.indiceTutorial == 0) && !MenuBehaviour.menuScript._statusEscolheuSexo){
			AtivarPopUpEscolhaSexo();
		}
		if(MenuBehaviour.menuScript._statusRecriando){
			while(RecriarManager.instance!=null){
				Debug.Log("Existe recriar");
				yield return 0;
			}
			yield return new WaitForSeconds(0.5f);

			string parabens = string.Empty;
			if(MenuBehaviour.menuScript.idiomaPort){
				parabens = "Parabéns! Você recriou o universo com sucesso! Pronto para minerar novamente?";
			}else{
				parabens = "Congratulations! You recreated the universe successfully! Are you ready to mining again?";
			}
			StartCoroutine (AtivarPopUpParabensRecriar (parabens));
		}else if(MenuBehaviour.menuScript.reiniciarTrocaSexo){
			MenuBehaviour.menuScript.reiniciarTrocaSexo = false;
			AchievementsManager.instance.AddConquistaFeita(10);
		}
	}

	/// <summary>
	/// -------- TUTORIAL-----------
	/// </summary>

	public void AtivaPOPUPTutorial(string temp, int tutoNumero){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		_anim.SetTrigger ("Tutorial");
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		indiceTuto = tutoNumero;
		textoTutorial.text = temp;
		bool port = MenuBehaviour.menuScript.idiomaPort;
		if (tutoNumero == 1 && port) {
			if (GameGlobals.globalScript.sexoMasc) {
				tutorialFundoImagem.sprite = tutorialFundo [1];
			} else {
				tutorialFundoImagem.sprite = tutorialFundo [2];
			}
		} else {
			tutorialFundoImagem.sprite = tutorialFundo [0];
		}
		StartCoroutine(AtivaObjeto(popUpTutorial));
	}

	/// <summary>
	/// Same pop-up after a delay in seconds, started as a coroutine so the call returns
	/// immediately.
	/// </summary>
	public void AtivaPOPUPTutorial(string temp, int tutoNumero, float delay){
		StartCoroutine (AtivaPOPUPTutorialDelay (temp, tutoNumero, delay));
	}

	/// <summary>
	/// Unlike the immediate overload, this path also enables a step-specific overlay: 16 the rail
	/// one, 17 or 33 the cart one, 28 the arrow one; any other step gets only the general blocker.
	/// </summary>
	public IEnumerator AtivaPOPUPTutorialDelay(string temp, int tutoNumero, float delay){
		yield return new WaitForSeconds (delay);
		SoundsBehaviour.instance.PlaySomPOPUP ();
		_anim.SetTrigger ("Tutorial");
		PopUpAtivo = true;
		if (tutoNumero == 16) {
			antiRay.SetActive (true);
			antiRayTutoTrilho.SetActive (true);
		} else if (tutoNumero == 17 || tutoNumero == 33) {
			antiRay.SetActive (true);
			antiRayTutoCarro.SetActive (true);
		} else if (tutoNumero == 28) {
			antiRay.SetActive (true);
			antiRaySeta.SetActive (true);
		} else {
			antiRay.SetActive (true);
		}

		bool port = MenuBehaviour.menuScript.idiomaPort;
		if (tutoNumero == 1 && port) {
			if (GameGlobals.globalScript.sexoMasc) {
				tutorialFundoImagem.sprite = tutorialFundo [1];
			} else {
				tutorialFundoImagem.sprite = tutorialFundo [2];
			}
		} else {
			tutorialFundoImagem.sprite = tutorialFundo [0];
		}
		AtivaBlur (true);
		indiceTuto = tutoNumero;
		textoTutorial.text = temp;
		StartCoroutine(AtivaObjeto(popUpTutorial));
	}

	/// <summary>
	/// Turns off all three step overlays whatever step was shown, then confirms the stored step
	/// with TutorialManager, so closing is what advances the tutorial.
	/// </summary>
	public void DesativaPOPUPTutorial(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		antiRayTutoTrilho.SetActive (false);
		antiRayTutoCarro.SetActive (false);
		antiRaySeta.SetActive (false);
		AtivaBlur (false);
		popUpTutorial.SetActive (false);
		TutorialManager.instance.ConfirmaTuto (indiceTuto);
	}
	/// <summary>
	/// -------- TUTORIAL-----------
	/// </summary>
	public void AtivaPopUpSemFundos(bool gold){
		SoundsBehaviour.instance.PlaySomSemGold ();
		_anim.SetTrigger ("SemGold");
		PopUpAtivo = true;
		if(GameController.controllerScript.tutorial){
			antiRayTutoGold.SetActive(true);
			StartCoroutine(AtualizaGoldTuto());
			antiRay.SetActive (true);
		}else{
			antiRay.SetActive (true);
			antiRayTutoGold.SetActive(false);
		}

		bool port = MenuBehaviour.menuScript.idiomaPort;
		if (!gold) {
			if (port) {
				textoOPS.text = "Você não possui esmeralda suficiente para essa compra.";
			} else {
				textoOPS.text = "You don't have enough emerald for this purchase.";
			}
		} else {
			if (port) {
				textoOPS.text = "Você não possui ouro suficiente para essa compra.";
			} else {
				textoOPS.text = "You don't have enough gold for this purchase.";
			}
		}
		StartCoroutine(AtivaObjeto(popUpSemGold));
	}

	/// <summary>
	/// Refreshes the overlay's gold total and gold per second every half second. The loop ends on
	/// its own once the tutorial leaves step 13; if the step isn't 13 when started, it writes
	/// nothing.
	/// </summary>
	public IEnumerator AtualizaGoldTuto(){
		while(TutorialManager.instance.indiceTutorial == 13){
			tutoGoldText.text = SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGoldTotal());
			if(MenuBehaviour.menuScript.idiomaPort){
				tutoGPSText.text = SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGPSTotal()) + " Ouros/sec.";
			}else{
				tutoGPSText.text = SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGPSTotal()) + " Golds/sec.";
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// In the tutorial, closing confirms step 13 and hides the gold overlay.
	/// </summary>
	public void DesativarPopUpSemFundos(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpSemGold.SetActive (false);
		if (GameController.controllerScript.tutorial) {
			TutorialManager.instance.ConfirmaTuto (13);
			antiRayTutoGold.SetActive(false);
		}
	}

	public void AtivarPopUpSemEspaco(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		_anim.SetTrigger ("SemEspaco");
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		StartCoroutine(AtivaObjeto(popUpSemEspaco));
	}
	
	public void DesativarPopUpSemEspaco(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpSemEspaco.SetActive (false);
	}

	public void AtivarPopUpGoldBonus(double dinheiroGanho){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		_anim.SetTrigger ("BonusGold");
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		StartCoroutine(AtivaObjeto(popUpGoldBonus));
		// The amount is formatted by SaveLoad's ConverteTexto with its second argument set to true
		// before going into the message.
		string dinheiroStr = SaveLoad.saveLoadScript.ConverteTexto (dinheiroGanho, true);
		if(MenuBehaviour.menuScript.idiomaPort){
			textoGoldBonus.text = "Eles coletaram " + dinheiroStr + " pepitas de ouro";
		}else{
			textoGoldBonus.text = "They collected " + dinheiroStr + " gold nuggets";
		}
	}
	
	public void DesativarPopUpGoldBonus(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpGoldBonus.SetActive (false);
	}

	/// <summary>
	/// Shown at once with no Animator trigger and no two-frame wait; the siren sound keeps playing
	/// until DesaTivaPopUpTimeTravel stops it.
	/// </summary>
	public void AtivarPopUpTimeTravel(){
		SoundsBehaviour.instance.PlaySomPoliciaTimeTravel ();
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		popUpTimeTravel.SetActive (true);
	}
	
	public void DesaTivaPopUpTimeTravel(){
		SoundsBehaviour.instance.PararSomPoliciaTimeTravel ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpTimeTravel.SetActive (false);
	}

	//SEXO
	//SEXO
	//SEXO
	public void AtivarPopUpEscolhaSexo(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		_anim.SetTrigger ("Sexo");
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		StartCoroutine(AtivaObjeto(popUpSexo));
	}
	
	public void DesativaPopUpEscolhaSexo(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpSexo.SetActive (false);
	}
	/// <summary>
	/// Escolhe o sexo na primeira vez que joga
	/// </summary>
	/// <param name="masculino">Arg: Masculino ou Feminino.</param>
	public void EscolheSexoTutorial(bool masculino){
		StartCoroutine (EscolheSexoTutorialIe (masculino));
	}

	/// <summary>
	/// Closes the choice, stores the sex, marks it as chosen and saves unless a load is in
	/// progress; analytics are sent only when that component exists. Choosing female then waits for
	/// loading to finish and reloads the "Main" scene; choosing male continues in the current
	/// scene.
	/// </summary>
	public IEnumerator EscolheSexoTutorialIe(bool masculino){
		DesativaPopUpEscolhaSexo ();
		if(masculino){
			GameGlobals.globalScript.sexoMasc = true;
		}else{
			GameGlobals.globalScript.sexoMasc = false;
		}
		MenuBehaviour.menuScript._statusEscolheuSexo = true;
		//save
		if (!GameGlobals.globalScript.loading) {
			SaveLoad.saveLoadScript.Save ();
			SaveLoad.saveLoadScript.StatusSave ();
		}

		if(masculino){
			if(UnityAnalytics.instance != null){
				UnityAnalytics.instance.AddEventoEscolherSexoPrimeiraVez("Masculino");
			}
		}else{
			if(UnityAnalytics.instance != null){
				UnityAnalytics.instance.AddEventoEscolherSexoPrimeiraVez("Feminino");
			}
		}

		if (!masculino) {
			while (GameGlobals.globalScript.loading) {
				yield return 0;
			}
			Application.LoadLevel("Main");
		}
	}

	/// <summary>
	/// Two end-of-frame waits, so the panel becomes active two frames after the show call that
	/// already set its Animator trigger.
	/// </summary>
	public IEnumerator AtivaObjeto(GameObject temp){
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		temp.SetActive (true);

	}
	//GARANTIA DO JOGO-----------
	//GARANTIA DO JOGO-----------
	//GARANTIA DO JOGO-----------
	/// <summary>
	/// Sairs the jogo.
	/// </summary>
	/// <param name="sair">If set to <c>true</c> sair fecha o jogo.</param>
	public void SairJogo(bool sair){

		if(!GameGlobals.globalScript.loading){
			SaveLoad.saveLoadScript.Save();
			SaveLoad.saveLoadScript.StatusSave();	
		}

		if(sair){
			// Example: 2 allowed hours gives now + 2 h − 6 min, about 6840 seconds until the
			// notification.
			float horasPermitidas = Loja_Upgrades.upgradeScript.GetHorasPermitidas();
			
			if(horasPermitidas > 0){
				System.DateTime dateX = System.DateTime.Now;
				
				dateX = dateX.AddHours(horasPermitidas);
				dateX = dateX.AddMinutes(-6);				
				
				int idBolsa = MenuBehaviour.menuScript.idNotificacao;
				
				System.TimeSpan spa = dateX.Subtract(System.DateTime.Now);
				
				NotificationTest.instance.SetNotificacaoBolsaOuro((int)(idBolsa), (long)(spa.TotalSeconds));
			}else{
				System.DateTime dateX = System.DateTime.Now;
				
				// With no allowed hours the other notification is set about 45 minutes (2700
				// seconds) ahead.
				dateX = dateX.AddMinutes(45);
				
				System.TimeSpan spa = dateX.Subtract(System.DateTime.Now);
				
				
				int idBolsa = MenuBehaviour.menuScript.idNotificacao;
				
				NotificationTest.instance.SetNotificacaoSemBolsaOuro( (int)(idBolsa), (long)(spa.TotalSeconds));
			}
			
			Application.Quit();
		}else{
			DesativarPopUpSair();
		}
	}

	public void AtivaPopUpSair(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpSairAtivo = true;
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("Sair");
		StartCoroutine(AtivaObjeto(popUpSair));
	}

	public void DesativarPopUpSair(){
		PopUpSairAtivo = false;
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpSair.SetActive (false);
	}
	//RECRIAR
	public void AtivarPopUpRecriarUniverso(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("Recriar");
		StartCoroutine(AtivaObjeto(popUpRecriarUniverso));
	}

	public void DesativarPopUpRecriarUniverso(){
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpRecriarUniverso.SetActive (false);
	}
	//BOA--->
	/// <summary>
	/// Ativa o POPUP Boa.
	/// </summary>
	/// <param name="mineiro">Arg-> True quando for um mineiro. False para um novo tipo de esmeralda</param>
	public void AtivaPopUpBoa(bool mineiro){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		string temp = string.Empty;
		if(mineiro){
			if(MenuBehaviour.menuScript.idiomaPort){
				temp = "Você contratou um personagem por ter assistido esse vídeo!";
			}else{
				temp = "You hired a character by watching this video!";
			}
		}else{
			if(MenuBehaviour.menuScript.idiomaPort){
				temp = "Você recebeu uma esmeralda por ter assistido o vídeo!";
			}else{
				temp = "You received an emerald by watching the video!";
			}
		}
		textoAviso.text = temp;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("Boa");
		StartCoroutine(AtivaObjeto(popUpBoa));
	}
	public void AtivaPopUpBoa(string texto){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		textoAviso.text = texto;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("Boa");
		StartCoroutine(AtivaObjeto(popUpBoa));
	}
	/// <summary>
	/// Started by Comeco after it already waited for RecriarManager, so the first loop usually ends
	/// at once. Achievement 14 is granted only when AchievementsManager exists, and
	/// _statusRecriando is cleared before waiting for any open pop-up to close, then the Boa panel
	/// shows the given text.
	/// </summary>
	public IEnumerator AtivarPopUpParabensRecriar(string temp){
		while(RecriarManager.instance != null){
			yield return 0;
		}
		if(AchievementsManager.instance != null){
			Debug.Log ("Ativou o recriar agora");
			AchievementsManager.instance.AddConquistaFeita(14);
		}
		MenuBehaviour.menuScript._statusRecriando = false;
		while(PopUpAtivo){
			yield return 0;
		}
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		textoAviso.text = temp;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("Boa");
		StartCoroutine(AtivaObjeto(popUpBoa));
	}
		
	public void DesativarPopUpBoa(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpBoa.SetActive (false);
	}

	public void AtivaPopUpTrocaSexo(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		antiRay.SetActive (true);
		AtivaBlur (true);
		_anim.SetTrigger ("TrocaSexo");
		StartCoroutine(AtivaObjeto(popUpTrocaSexo));
	}

	public void DesativarPopUpTrocaSexo(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		AtivaBlur (false);
		popUpTrocaSexo.SetActive (false);
	}

	public void AtivaBlur(bool temp){
	}

	public void AtivaPopUpReiniciarJogo(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		antiRay.SetActive (true);
		_anim.SetTrigger ("Reiniciar");
		StartCoroutine(AtivaObjeto(popUpReiniciarJogo));
	}

	public void DesativaPopUpReiniciarJogo(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		popUpReiniciarJogo.SetActive (false);
	}
	//OPS<-----
	/// <summary>
	/// Ops Geral ativa o popUP de Ops
	/// </summary>
	/// <param name="temp">Texto do popUp</param>
	public void AtivaPopUpOpsGeral(string temp){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		textoOpsGeral.text = temp;
		antiRay.SetActive (true);
		opsGeralImagemFundo.sprite = opsFundo [0];
		_anim.SetTrigger ("OpsGeral");
		StartCoroutine(AtivaObjeto(popUpOpsGeral));
	}
	/// <summary>
	/// Ativa o popUp com base na conexão de internet
	/// </summary>
	/// <param name="conexao">Sem Conexao True. Com Conexao false</param>
	public void AtivaPopUpOpsGeral(bool conexao){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		textoOpsGeral.text = string.Empty;
		antiRay.SetActive (true);
		if(MenuBehaviour.menuScript.idiomaPort){
			opsGeralImagemFundo.sprite = opsFundo [1];
		}else{
			opsGeralImagemFundo.sprite = opsFundo [2];
		}
		_anim.SetTrigger ("OpsGeral");
		StartCoroutine(AtivaObjeto(popUpOpsGeral));
	}
	
	/// <summary>
	/// With bugCrash set, closing the message reloads the "Main" scene.
	/// </summary>
	public void DesativaPopUpOpsGeral(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		popUpOpsGeral.SetActive (false);
		if(bugCrash){
			Application.LoadLevel("Main");
		}
	}

	/// <summary>
	/// With no pop-up open it waits the given seconds; otherwise it first waits each frame until
	/// PopUpAtivo is false, then waits the seconds, then shows the rating pop-up.
	/// </summary>
	public IEnumerator AtivarPopUpAvalieAppAtraso(float segundos){
		if (!PopUpAtivo) {
			yield return new WaitForSeconds(segundos);
			AtivarPopUpAvalieApp();
		} else {
			while(PopUpAtivo){
				yield return 0;
			}
			yield return new WaitForSeconds(segundos);
			AtivarPopUpAvalieApp();
		}
	}

	public void AtivarPopUpAvalieApp(float sec){
		StartCoroutine (AtivarPopUpAvalieAppAtraso (sec));
	}

	public void AtivarPopUpAvalieApp(){
		SoundsBehaviour.instance.PlaySomPOPUP ();
		PopUpAtivo = true;
		antiRay.SetActive (true);
		_anim.SetTrigger("RateApp");
		// Loads the saved characters from the controller's XML path to pick a portrait for the
		// "Miner" child image.
		PersonagensContainer personagensSalvo = PersonagensContainer.CarregarPersonagem(GameController.controllerScript.GetCaminhoXml());
		int quantidadesDePersonagens = GameController.controllerScript.GetLevelNewPlayer();
		Image imagemPersonagemRandom = popUpAvalieApp.transform.Find("Miner").gameObject.GetComponent<Image>();
		if(imagemPersonagemRandom != null){
			// Integer Random.Range excludes the upper bound: with GetLevelNewPlayer() at 5 the
			// index is 0 to 4.
			int indiceRandom = Random.Range(0, quantidadesDePersonagens);
			imagemPersonagemRandom.sprite = GameController.controllerScript.GetSpriteLoader(personagensSalvo.listaPersonagens[indiceRandom].caminho_Sprite);
		}
		StartCoroutine(AtivaObjeto(popUpAvalieApp));
	}

	/// <summary>
	/// Marks the app as rated, clears the later flag, grants one emerald, closes and saves. With
	/// agora true it also sets saiuPOPUPLoja and opens the store page.
	/// </summary>
	public void AvaliarApp(bool agora){
		MenuBehaviour.menuScript.avaliouApp = true;
		MenuBehaviour.menuScript.depoisAppRate = false;
		GameGlobals.globalScript.AddEsmeraldas (1);
		DesativarPopUpAvalieApp();
		SaveLoad.saveLoadScript.Save ();
		SaveLoad.saveLoadScript.StatusSave ();
		if(agora){
			saiuPOPUPLoja = true;
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		}
	}

	/// <summary>
	/// Marks the rating as postponed and passes 2 to AddHoraDepoisAddpRate, then closes and saves
	/// unless a load is in progress.
	/// </summary>
	public void AdiarAppRate(){
		MenuBehaviour.menuScript.avaliouApp = false;
		MenuBehaviour.menuScript.depoisAppRate = true;
		GameGlobals.globalScript.AddHoraDepoisAddpRate (2);
		DesativarPopUpAvalieApp ();

		if (!GameGlobals.globalScript.loading) {
			SaveLoad.saveLoadScript.Save ();
			SaveLoad.saveLoadScript.StatusSave ();	
		}
	}

	public void DesativarPopUpAvalieApp(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		popUpAvalieApp.SetActive (false);
	}
	

	/// <summary>
	/// When podeMostrarAdBanner is false the save is deleted straight away with no pop-up.
	/// Otherwise the restart pop-up is swapped for the guarantee pop-up, which shows the last
	/// purchased shop item and its price.
	/// </summary>
	public void ReiniciarJogoGarantia(){
		if (!MenuBehaviour.menuScript.podeMostrarAdBanner) {
			SaveLoad.saveLoadScript.Delete();
		} else {
			DesativaPopUpReiniciarJogo ();
			SoundsBehaviour.instance.PlaySomPOPUP ();
			PopUpAtivo = true;
			antiRay.SetActive (true);
			_anim.SetTrigger ("Garantia");
			StartCoroutine (AtivaObjeto (popUpGarantiaReiniciar));

			int indiceConsiderado = 0;
			int contComprados = 0;
			int[] comprasArray = MenuBehaviour.menuScript.itensCompradosShop;
			// indiceConsiderado ends at the last index with a positive count and contComprados
			// sums the counts. Example: {0,2,0,1,0,0} gives index 3 and total 3, so the plural
			// text and item 3's price. With nothing bought, both stay 0 and the singular text
			// shows item 0.
			for (int i = 0; i < comprasArray.Length; i++) {
				if (comprasArray [i] > 0) {
					indiceConsiderado = i;
					contComprados += comprasArray [i];
				}
			}
			imagemPopUpSairShop.sprite = imagensShop [indiceConsiderado];
			precoShop.text = "R$ " + precos [indiceConsiderado].ToString ();

			if (contComprados > 1) {
				if (MenuBehaviour.menuScript.idiomaPort) {
					textoReiniciar.text = "Você já comprou mais de um item:";
					precoShop.text = "R$ " + precos[indiceConsiderado].ToString();
				} else {
					textoReiniciar.text = "You have bought more than one item:";
					precoShop.text = "$ " + precosING[indiceConsiderado].ToString();
				}
			} else {
				if (MenuBehaviour.menuScript.idiomaPort) {
					textoReiniciar.text = "Você já comprou um item:";
					precoShop.text = "R$ " + precos[indiceConsiderado].ToString();
				} else {
					textoReiniciar.text = "You bought a item:";
					precoShop.text = "$ " + precosING[indiceConsiderado].ToString();
				}
			}
		}
	}

	public void DesativaPopUoReiniciarJogoGarantia(){
		SoundsBehaviour.instance.PlaySomFerreiro ();
		PopUpAtivo = false;
		antiRay.SetActive (false);
		popUpGarantiaReiniciar.SetActive (false);
	}

	/// <summary>
	/// Escape closes each open pop-up through its own close, as its button would (the tutorial's
	/// confirms its step). The sex choice stays until a sex is chosen.
	/// </summary>
	public void DesativaTodosPops(){
		if (popUpTutorial.activeSelf) DesativaPOPUPTutorial ();
		if (popUpSemGold.activeSelf) DesativarPopUpSemFundos ();
		if (popUpSemEspaco.activeSelf) DesativarPopUpSemEspaco ();
		if (popUpGoldBonus.activeSelf) DesativarPopUpGoldBonus ();
		if (popUpTimeTravel.activeSelf) DesaTivaPopUpTimeTravel ();
		if (popUpSair.activeSelf) DesativarPopUpSair ();
		if (popUpRecriarUniverso.activeSelf) DesativarPopUpRecriarUniverso ();
		if (popUpBoa.activeSelf) DesativarPopUpBoa ();
		if (popUpTrocaSexo.activeSelf) DesativarPopUpTrocaSexo ();
		if (popUpReiniciarJogo.activeSelf) DesativaPopUpReiniciarJogo ();
		if (popUpOpsGeral.activeSelf) DesativaPopUpOpsGeral ();
		if (popUpAvalieApp.activeSelf) DesativarPopUpAvalieApp ();
		if (popUpGarantiaReiniciar.activeSelf) DesativaPopUoReiniciarJogoGarantia ();
	}

	/// <summary>
	/// If the banner is already showing, the achievement waits in AguardaConquista; during
	/// NOVO_PERSONAGEM it waits in AguardaConquistaNewPlayer. Otherwise it copies the object's
	/// "Nome" and "Descricao" texts to banner children 1 and 2, so the banner's child order must
	/// stay name, description, image at indices 1 to 3.
	/// </summary>
	public void GanhaConqusta(GameObject objeto){
		if (!conquistaTopo.activeSelf) {
			if(GameController.controllerScript.GetGameState() != GameStates.NOVO_PERSONAGEM){
				conquistaTopo.SetActive(true);
				string nomeConquista = objeto.transform.Find("Nome").gameObject.GetComponent<Text>().text;
				string descricaoConquista = objeto.transform.Find("Descricao").gameObject.GetComponent<Text>().text;

				Text textoTopoNome = conquistaTopo.transform.GetChild(1).gameObject.GetComponent<Text>();
				textoTopoNome.text = nomeConquista;
				
				Text textoTopoDescricao = conquistaTopo.transform.GetChild(2).gameObject.GetComponent<Text>();
				textoTopoDescricao.text = descricaoConquista;
				
				Image imageTopo = conquistaTopo.transform.GetChild(3).gameObject.GetComponent<Image>();
				// The image child is shown only in Portuguese and only for the four objects named
				// here, mapped to conquistasImagens 0 to 3; any other case hides it.
				if(MenuBehaviour.menuScript.idiomaPort){
					if(objeto.name == "Conquista (1)"){
						Debug.Log ("Primeira conquista");
						imageTopo.gameObject.SetActive(true);
						imageTopo.sprite = conquistasImagens[0];
					}else if(objeto.name == "Conquista (4)"){
						Debug.Log ("Primeira conquista");
						imageTopo.gameObject.SetActive(true);
						imageTopo.sprite = conquistasImagens[1];
					}else if(objeto.name == "Conquista (11)"){
						Debug.Log ("Primeira conquista");
						imageTopo.gameObject.SetActive(true);
						imageTopo.sprite = conquistasImagens[2];
					}else if(objeto.name == "Conquista (12)"){
						Debug.Log ("Primeira conquista");
						imageTopo.gameObject.SetActive(true);
						imageTopo.sprite = conquistasImagens[3];
					}else{
						imageTopo.gameObject.SetActive(false);
					}
				}else{
					imageTopo.gameObject.SetActive(false);
				}

				
				_animConquista.SetTrigger("Conquista");
				// The banner hides itself after five seconds through ApagaConquista.
				StartCoroutine(ApagaConquista());
				SoundsBehaviour.instance.PlaySomConquista();
			}else{
				StartCoroutine(AguardaConquistaNewPlayer(objeto));
			}

		} else {
			StartCoroutine(AguardaConquista(objeto));
		}
	}

	/// <summary>
	/// Retries once the game state is no longer NOVO_PERSONAGEM.
	/// </summary>
	public IEnumerator AguardaConquistaNewPlayer(GameObject objetoTemp){
		while(GameController.controllerScript.GetGameState()==GameStates.NOVO_PERSONAGEM){
			yield return 0;
		}
		GanhaConqusta(objetoTemp);
	}

	/// <summary>
	/// Polls each frame until the banner hides. When several achievements wait, they resume in the
	/// same frame: the first to retry shows the banner again and the others see it active and queue
	/// again, so they appear one by one.
	/// </summary>
	public IEnumerator AguardaConquista(GameObject objetoTEmp){
		while (conquistaTopo.activeSelf) {
			yield return 0;
		}
		GanhaConqusta(objetoTEmp);
	}
	
	public IEnumerator ApagaConquista(){
		yield return new WaitForSeconds (5);
		conquistaTopo.SetActive (false);
	}
}
