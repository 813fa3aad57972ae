using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public static TutorialManager instance;
	/// <summary>
	/// Hand positions by step. Only indices 0 to 5 are read, and index 2 is shared by steps 4, 12
	/// and 23.
	/// </summary>
	public Vector3 [] posicoesMao = new Vector3[10];
	/// <summary>
	/// Highest step that runs. Past this value the tutorial destroys itself.
	/// </summary>
	public int numeroTutoriaisTotal = 32;
	public float velocidadeMao = 5f;
	public Sprite [] playerSprite;
	public Sprite [] maos = new Sprite[2];

	public SpriteRenderer _renderer;
	public SpriteRenderer _rendererFilho;
	public GameObject filhoSprite;
	private Transform myTransform;
	[HideInInspector]public int indicePlayer;
	[HideInInspector]public GameObject player;
	public int indiceTutorial;
	bool clique = true;
	/// <summary>
	/// Vertical distance, in world units, that the hand moves on each tap.
	/// </summary>
	[Range(0, 1)]public float tremedeira = 0.1f;
	/// <summary>
	/// Seconds spent in each tap pose, so a full tap takes twice this.
	/// </summary>
	[Range(0, 1)]public float velocidadeTremedeira = 0.2f;
	[HideInInspector]public bool aparente = true;
	[HideInInspector]public bool cima = true;
	[HideInInspector]public bool esquerda = true;
	[HideInInspector]public bool organizar = true;
	public bool contadorBool;
	float contador;
	/// <summary>
	/// Has to be set by other code before step 14, which moves the hand onto this transform.
	/// </summary>
	[HideInInspector]public Transform pepitaTransform;

	/// <summary>
	/// Starts hidden with alpha 0, facing the same way as esquerda = false, and with the tutorial
	/// buttons locked until the first step runs.
	/// </summary>
	void Start(){
		// Other scripts reach this through the static instance. It is set in Start, so it is not
		// available to them during Awake.
		instance = this;
		myTransform = transform;
		myTransform.localScale = new Vector3(-1.5f, 1.5f, 1.5f);
		myTransform.eulerAngles = new Vector3(0, 0, 0);
		UIBehaviour.uiController.DesativaBotoesTutorial();
		Color color = Color.white;
		color.a = 0;
		_renderer.material.color = color;
	}

	void Update(){
		// Timeout for the merge demo. If the player spends 10 s on step 8 without merging,
		// ConfirmaTuto(6) brings back step 7 with its merge popup. Steps 7, 8, 9 and 10 reset
		// contador.
		if(contadorBool){
			if(indiceTutorial == 8){
				if(contador < 10){
					contador += Time.deltaTime;
				}else{
					ConfirmaTuto(6);
				}
			}
		}
	}

	/// <summary>
	/// Waits 0.1 s, then makes the first cart delivery only if the tutorial is still at step 0.
	/// </summary>
	IEnumerator ComecoDelay(){
		yield return new WaitForSeconds(0.1f);

		if(indiceTutorial == 0){
			EntregadorMiner.entregaController.EntregaSimplesCarrinho(0);
		}
	}

	/// <summary>
	/// Hand tap loop. It swaps between the two hand sprites every velocidadeTremedeira seconds. It
	/// ends only when clique becomes false or the coroutine is stopped.
	/// </summary>
	public IEnumerator AnimaClique(){
		_renderer.sprite = maos[0];
		filhoSprite.SetActive(false);
		clique = true;
		while(clique){
			ClicaCima ();
			yield return new WaitForSeconds(velocidadeTremedeira);
			ClicaBaixo ();
			yield return new WaitForSeconds(velocidadeTremedeira);
		}
	}

	 /// <summary>
	 /// Called with the number of the step just finished; the step that runs is i + 1. Example:
	 /// ConfirmaTuto(6) runs case 7.
	 /// </summary>
	 public void ConfirmaTuto(int i){
		indiceTutorial = i + 1;

		// Past numeroTutoriaisTotal no case runs and the object destroys itself. With the default
		// of 32, cases 33 and 34 are reached only if the inspector value is raised.
		if(indiceTutorial <= numeroTutoriaisTotal){
			// Stops the previous step's hand coroutines first. AnimaClique loops for as long as
			// clique stays true, and PersegueDuende keeps moving the hand, so without this they
			// would keep going into the next step.
			StopAllCoroutines();
			// Every step starts with scrolls and buttons locked. Each case then unlocks only what
			// it needs, and the closing cases unlock everything.
			SegurancaBehaviour.segurancaCards.DesativaScrollSegurancaTutorial();
			UIBehaviour.uiController.DesativaBotoesTutorial();
			Loja_Upgrades.upgradeScript.DesativaScrollTutorial();
			Loja_Personagens.lojaScript.DesativaScrollTutorial();

			bool port = false;
			// The language is read again on every step, so a change in the menu applies from the
			// next popup on.
			port = MenuBehaviour.menuScript.idiomaPort;

			switch(indiceTutorial){ //Excutar reprodução do tutorial atual

			case 0:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				myTransform.position = posicoesMao[0];
				//Entrega Inicial determinada
				EntregadorMiner.entregaController.EntregaSimplesCarrinho(0);
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 1:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				
				string texto = string.Empty;

				if(GameGlobals.globalScript.sexoMasc){
					if(!port){
						texto = "By clicking on a miner in the cart, he starts mining!";
					}
				}else if(!port){
					texto = "By clicking on a miner in the cart, she starts mining!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto, 1, 0.5f);
			break;
			case 2:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 1				     //Posicao mão
				UIBehaviour.uiController.AtivaBotaoTutorialIndice(3);
				myTransform.position = posicoesMao[1];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 3:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				
				string texto1 = string.Empty;

				if(GameGlobals.globalScript.sexoMasc){
					texto1 = "Aqui você pode contratar novos mineradores!";
				}else{
					texto1 = "Aqui você pode contratar novas mineradoras!";
				}

				if(!port){
					texto1 = "Here you can hire new miners!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto1, 3, 0.2f);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(true);
			break;
			case 4:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 2				     //Posicao mão
				myTransform.position = posicoesMao[2];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 5:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO

				string texto3 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto3 = "Você contratou um \"Mineirinho\" por 640 pepitas de ouro.";
				}else{
					texto3 = "Você contratou uma \"Mineirinha\" por 640 pepitas de ouro.";
				}
				
				if(!port){
					texto3 = "You have hired a “Little Miner” for 640 gold nuggets.";
				}
				
				POPUPManager.instance.AtivaPOPUPTutorial(texto3, 5);
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(true);
			break;
			case 6:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				
				//MODO 3				     //Posicao mão
				myTransform.position = posicoesMao[3];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 7:
				contador = 0;
				contadorBool = false;
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto4 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto4 = "Junte dois personagens iguais para formar um novo mineiro! \n \nDica: Clique e arraste em um personagem para juntar.";
				}else{
					texto4 = "Junte dois personagens iguais para formar uma nova mineira! \n \nDica: Clique e arraste em um personagem para juntar.";
				}
				
				if(!port){
					texto4 = "Merge two equal characters to create a new miner! \n \nTip: Click and drag a character to merge ";
				}
				
				POPUPManager.instance.AtivaPOPUPTutorial(texto4, 7);
				// Releases the held character, so the drag demo in step 8 starts with nothing
				// being held.
				GameController.controllerScript.SoltaPersonagem();
			break;
			case 8:
				//MODO Taca PRO MEIO ENTRE OS MINERS
				contador = 0;
				contadorBool = true;
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				
				StartCoroutine(AnimaMaoEntreMiners());
			break;
			case 9:
				contador = 0;
				contadorBool = false;
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//EXISTIRÁ NOVOS MINERS
				player.GetComponent<PersonagensBehaviour>().Inicializar(2);

				GameGlobals.globalScript.AtualizaGPS ();

				// Saving is skipped while a load is in progress.
				if(!GameGlobals.globalScript.loading){
					SaveLoad.saveLoadScript.Save ();
				}
			break;
			case 10:
				contador = 0;
				contadorBool = false;
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto5 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto5 = "Parabéns! Você descobriu um novo minerador! Ele coleta mais pepitas de ouro para você.";
				}else{
					texto5 = "Parabéns! Você descobriu uma nova mineradora! Ela coleta mais pepitas de ouro para você.";
				}
				
				if(!port){
					texto5 = "Congratulations! You discovered a new miner! He collects more golds for you!";
				}
				
				POPUPManager.instance.AtivaPOPUPTutorial(texto5, 10);
			break;
			case 11:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 4				     //Posicao mão
				//BOTÃO UPGRADE
				myTransform.position = posicoesMao[4];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
				UIBehaviour.uiController.AtivaBotaoTutorialIndice(4);
			break;
			case 12:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 2				     //Posicao mão
				Vector3 offsetMAO = new Vector3(0.2f, 0, 0);
				// The same anchor as step 4, moved 0.2 units to the right.
				myTransform.position = posicoesMao[2] + offsetMAO;
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 13:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				POPUPManager.instance.AtivaPopUpSemFundos(true);
			break;
			case 14:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 5				     //Posicao mão
				EsmeraldaPepita.propsController.AtivaProp(false);
				StartCoroutine(AnimaClique());
				//ANIMAÇÃO
				myTransform.position = pepitaTransform.position;
			break;
			case 15:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto6 = "Você recebeu 5.000 pepitas de ouro por coletar a pepita!";

				if(!port){
					texto6 = "You have received 5,000 golds by collecting the nugget!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto6, 10);
			break;
			case 16:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto7 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto7 = "Agora seus mineiros chegarão automaticamente através deste trilho!";
				}else{
					texto7 = "Agora suas mineiras chegarão automaticamente através deste trilho!";
				}

				if(!port){
					texto7 = "Now your miners will automatically come through this rail!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto7, 16, 0.3f);
			break;
			case 17:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto8 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto8 = "Fique atento ao carrinho! Ele indica quando um novo mineiro está para chegar!";
				}else{
					texto8 = "Fique atento ao carrinho! Ele indica quando uma nova mineira está para chegar!";
				}
				
				if(!port){
					texto8 = "Stay tuned to cart! It indicates when a new mine is coming!";
				}
				
				POPUPManager.instance.AtivaPOPUPTutorial(texto8, 17, 0.3f);
			break;
			case 18:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				
				// End of this run of steps. Everything locked earlier is unlocked again and the
				// tutorial mode is turned off until something calls ConfirmaTuto once more. Steps
				// 25, 27, 29, 32 and 34 repeat this block.
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				//MODO 0		     //Posicao mão
				GameController.controllerScript.DesativaTutorial();
			break;
			case 19:
				// This run starts again from steps that were unlocked by step 18, so the buttons
				// are locked once more.
				UIBehaviour.uiController.DesativaBotoesTutorial();
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto9 = "Encrenca! O Mr. Apelão só está aqui para te impedir de minerar. Cutuque-o!";
				
				if(!port){
					texto9 = "Trouble! Rob, the elf is here to prevent you from mining. Poke it!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto9, 19, 0.7f);
				//ATIVAR DUENDE
				DuendeBehaviour.duendeController.AtivarDuende();
			break;
			case 20:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 0		     //Posicao mão
				StartCoroutine(AnimaClique());
				//ANIMAÇÃO
				StartCoroutine(PersegueDuende());
			break;
			case 21:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto10 = "O Mr. Apelão desaparece ao cutucá-lo 10 vezes.";

				if(!port){
					texto10 = "Rob, the elf will disappear when you poke it 10 times.";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto10, 21, 0.3f);
			break;
			case 22:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 3				     //Posicao mão
				UIBehaviour.uiController.AtivaBotaoTutorialIndice(4);
				myTransform.position = posicoesMao[4];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 23:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = true; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 3				     //Posicao mão
				myTransform.position = posicoesMao[2];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 24:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//POPUP DESCRIÇÃO
				string texto11 = "Você está protegido do Mr. Apelão por 1 hora, mas fique atento! Ele voltará...";
				
				if(!port){
					texto11 = "You are protected from Rob, the elf for 1 hour, but stay tuned! He will be back...";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto11, 24);
			break;
			case 25:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				GameController.controllerScript.DesativaTutorial();
			break;
			case 26:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto12 = string.Empty;
				if(GameGlobals.globalScript.sexoMasc){
					texto12 = "Legal! Você combinou 50 mineiros e eles coletaram o dobro de ouro no modo Power Fever! LEEEEEET'S GOLD!";
				}else{
					texto12 = "Legal! Você combinou 50 mineiras e elas coletaram o dobro de ouro no modo Power Fever! LEEEEEET'S GOLD!";
				}
				
				if(!port){
					texto12 = "Great! You merged 50 miners and they doubled the gold collection on Power Fever Mode! LEEEEEET'S GOLD!";
				}				

				POPUPManager.instance.AtivaPOPUPTutorial(texto12, 26, 1f);
			break;
			case 27:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				GameController.controllerScript.DesativaTutorial();
			break;
			case 28:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto13 = "Show! \n Você descobriu um novo cenário. Toque nas setas para alternar entre um cenário e outro!";
				
				if(!port){
					texto13 = "Show! \n You discovered a new scenario. Tap the arrows to switch between them!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto13, 28, 1f);
			break;
			case 29:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				GameController.controllerScript.DesativaTutorial();
			break;
			case 30:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto14 = "O jogo está difícil? Você pode acessar o shop e comprar algumas esmeraldas!";
				
				if(!port){
					texto14 = "Too hard? You can visit the shop and get some emeralds!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto14, 30);
			break;
			case 31:
				aparente = true; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = true; 	//Olhar para esquerda
				
				//MODO 3				     //Posicao mão
				UIBehaviour.uiController.AtivaBotaoTutorialIndice(5);
				myTransform.position = posicoesMao[5];
				//ANIMAÇÃO
				StartCoroutine(AnimaClique());
			break;
			case 32:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				GameController.controllerScript.DesativaLojaUpgrades();
				//MODO 0		     //Posicao mão
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				GameController.controllerScript.DesativaTutorial();
			break;
			case 33:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				//POPUP DESCRIÇÃO
				string texto15 = "Dica: para facilitar sua volta ao primeiro cenário, clique no carrinho!";
				
				if(!port){
					texto15 = "Tip: to go back to the first scenario tap the miner cart!";
				}

				POPUPManager.instance.AtivaPOPUPTutorial(texto15, 33, 1f);
				break;
				case 34:
				aparente = false; 	//Ativar Intr (Caso não tenha sido feito)
				cima = false; 		//Olhar para cima
				esquerda = false; 	//Olhar para esquerda
				//MODO 0		     //Posicao mão
				GameController.controllerScript.DesativaLojaUpgrades();
				UIBehaviour.uiController.AtivaTodosBotoesTutorial();
				Loja_Personagens.lojaScript.AtivaScrollTutorial();
				Loja_Upgrades.upgradeScript.AtivaScrollTutorial();
				Loja_Personagens.lojaScript.DesativaBotaoComprarGoldTutorial(false);
				Loja_Personagens.lojaScript.DesativaBotaoEsmeraldaTutorial(false);
				SegurancaBehaviour.segurancaCards.AtivaScrollPosTutorial();
				GameController.controllerScript.DesativaTutorial();
			break;
			default:
				
			break;
			}

			Color cor = Color.white;

			// Three flags decide how the hand looks. aparente sets the alpha to 1 or 0. esquerda
			// mirrors the scale on x. cima false turns it 90 degrees on z. They are read here,
			// after the switch, so each case must set all three.
			if (aparente) {
				cor.a = 1;
				if (esquerda) {
					myTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				} else {
					myTransform.localScale = new Vector3(-1.5f, 1.5f, 1.5f);
				}
				
				if (cima == false) {
					myTransform.eulerAngles = new Vector3(0, 0, 90);
				} else {
					myTransform.eulerAngles = new Vector3(0, 0, 0);
				}
			} else {
				cor.a = 0;
				// The child sprite, the miner carried in the drag demo, is hidden too, so it does
				// not stay on screen during popups.
				filhoSprite.SetActive(false);
			}
			_renderer.material.color = cor;
		} else {
			Destroy(this.gameObject);
		}
		// Runs on both branches. Destroy is deferred to the end of the frame, so the save still
		// runs after the last step.
		SaveLoad.saveLoadScript.StatusSave();
	}
	
	/// <summary>
	/// Keeps the hand on the elf every frame for as long as step 20 is active. It returns once the
	/// index moves on.
	/// </summary>
	public IEnumerator PersegueDuende(){
		while(indiceTutorial == 20){
			myTransform.position = DuendeBehaviour.duendeController.duendeTransform.position;
			yield return 0;
		}
	}

	/// <summary>
	/// Step 8 drag demo. The hand picks up a copy of the first tutorial miner and carries it onto
	/// the second one, then repeats while the step is still 8.
	/// </summary>
	public IEnumerator AnimaMaoEntreMiners(){
		// Always 1 here, so the drag branch runs on every pass.
		int proximo = 1;
		// Setting this to false ends any AnimaClique loop that is still running.
		clique = false;

		Transform [] positions = GameGlobals.globalScript.GetTransformMinersTutorial();
		Vector3 temp;
		Vector3 temp2;

		// With no pair of miners to show, the demo is skipped and the tutorial moves straight on
		// to step 9.
		if(positions != null){
			temp = positions[0].position;
			// Both miners are moved to z = 1. The hand is placed at their position and then keeps
			// that z.
			temp.z = 1;
			temp2 = positions[1].position;
			temp2.z = 1;
			positions[0].position = temp;
			positions[1].position = temp2;

			// The hand sits 0.17 units to the side of the miner, on the side opposite the way the
			// miner faces (the sign of its x scale).
			Vector3 offsetXMaoPlayer = new Vector3(0.17f, 0, 0);
			myTransform.position = positions[0].position;
			if(positions[0].localScale.x > 0){
				myTransform.position -= offsetXMaoPlayer;
			}else{
				myTransform.position += offsetXMaoPlayer;
			}

			if(GameGlobals.globalScript.sexoMasc){
				_rendererFilho.sprite = playerSprite[0];
			}else{
				_rendererFilho.sprite = playerSprite[1];
			}

			while(indiceTutorial == 8){
				filhoSprite.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				if(proximo == 1){
					// Positions are fetched again on every pass, because the miners can move or be
					// merged during the demo. If they are gone, the loop ends.
					positions = GameGlobals.globalScript.GetTransformMinersTutorial();
					if(positions != null){
						ClicaBaixo ();
						filhoSprite.transform.position = positions[0].position;
						yield return new WaitForSeconds(0.5f);
						filhoSprite.SetActive(true);
						if(positions[0].localScale.x > 0){
							// The carried copy is mirrored against the source miner's x scale,
							// since its parent hand is itself flipped.
							filhoSprite.transform.localScale = new Vector3(-0.626f, 0.626f, 0.62f);
						}else{
							filhoSprite.transform.localScale = new Vector3(0.626f, 0.626f, 0.62f);
						}
						// Moves velocidadeMao units per second. With the default of 5, a gap of 2
						// units takes about 0.4 s. It stops within 0.1 units on x/y only.
						while (Vector2.Distance(myTransform.position, positions[1].position) > 0.1f) {
							myTransform.position = Vector3.MoveTowards (myTransform.position, positions[1].position, Time.deltaTime * velocidadeMao);
							yield return 0;
						}
					}else{
						break;
					}
				}
				// Lifting the hand here balances the earlier ClicaBaixo, so the height offsets
				// cancel out over each cycle.
				ClicaCima();
				filhoSprite.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				proximo = 1;
				// Puts the hand back at the first miner for the next pass. It uses the positions
				// from the last successful fetch.
				myTransform.position = positions[0].position;
				if(positions[0].localScale.x > 0){
					myTransform.position -= offsetXMaoPlayer;
				}else{
					myTransform.position += offsetXMaoPlayer;
				}
			}
		}else{
			ConfirmaTuto(8);
		}
		filhoSprite.SetActive(false);
	}

	/// <summary>
	/// Pressed pose: lowers the hand by tremedeira. Every call is paired with ClicaCima, so the
	/// hand does not drift.
	/// </summary>
	public void ClicaBaixo(){
		_renderer.sprite = maos[1];
		myTransform.position -= new Vector3(0, tremedeira);
	}

	/// <summary>
	/// Raised pose: lifts the hand by tremedeira, undoing ClicaBaixo.
	/// </summary>
	public void ClicaCima(){
		_renderer.sprite = maos[0];
		myTransform.position += new Vector3(0, tremedeira);
	}
}
