/*
 * Runs the main scene of a merge-and-mine game. A GameStates value decides each frame whether
 * input goes to menus and shops or to picking up and dragging character objects in the visible
 * scenario. The scenarios in cenariosGB are stacked vertically, and coroutines slide
 * cenariosTransform between them. During a slide the state is MOVENDO and movendoCenario is set,
 * which blocks further moves. Merges fill a power bar, and when it reaches numeroMergesFever a
 * timed fever doubles GPS and mining speed. New miners are reused from deadMiners or instantiated,
 * then RecarregaCenarios refreshes GPS and saves. Other singletons use the static controllerScript
 * to reach the shared state for the magnet (ima), the gods in scenario 4 and the tutorial steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Assigned at the start of Start, so it is null for any code that reads it before this
	/// component's Start has run.
	/// </summary>
	public static GameController controllerScript;

	public GameObject playerPrefab;

	public GameObject transicao;

	/// <summary>
	/// Scenario roots. CarregaCenariosStart lays them out, and once a scenario move settles, only
	/// the entry at cenarioAtual stays active.
	/// </summary>
	public GameObject[] cenariosGB = new GameObject[5];

	public Transform[] posicoesCenarios = new Transform[5];

	public GameObject pepitaPrefab;

	public GameObject pepitaPoolFeverGB;

	/// <summary>
	/// Vertical gap between neighbouring scenarios, used for both layout and move targets. Scenario
	/// 3 is placed at -3 × 11.86 = -35.58, so moving the container to +35.58 brings it to the
	/// origin.
	/// </summary>
	public float cenariosEspaco = 11.86f;

	/// <summary>
	/// Parent whose children GetDeadMiner hands out as reusable miners before playerPrefab is
	/// instantiated.
	/// </summary>
	public Transform deadMiners;

	public bool tutorial = false;

	private static float GPSTotal;

	private static float gold_total;

	public Transform minersPoolAtual;

	/// <summary>
	/// Index of the visible scenario, used to index cenariosGB and the pools. TrocaCenario moves it
	/// by one step, and TrocaCenarioAteTopo resets it to 0.
	/// </summary>
	private int cenarioAtual = 0;

	/// <summary>
	/// Merge count that starts a fever in AddNumeroMergesFeitos; it can be changed through
	/// SetNumeroMergesFever.
	/// </summary>
	private int numeroMergesFever = 50;

	/// <summary>
	/// Seconds that normalise the SmoothStep parameter in both scenario-move loops. Because t
	/// reaches 1 after this long, a move of any length ends within it.
	/// </summary>
	public float tempoMovimentacaoCenario = 0.7f;

	public float velocidadeCenario = 0.4f;

	public Transform cenariosTransform;

	/// <summary>
	/// Set from the start of a scenario move until 0.2 s after it lands. The shop and menu openers
	/// refuse while it is set, and RecarregaCenarios and EsperaGPS wait for it to clear.
	/// </summary>
	private bool movendoCenario;

	/// <summary>
	/// Together with tempoMinMineracao, this bounds the random value returned by GetTempoMineracao.
	/// </summary>
	public float tempoMaxMineracao;

	public float tempoMinMineracao;

	public bool jaVeuRecrutas = false;

	/// <summary>
	/// Counter of unlocked character levels, starting at 1. Each NewPlayerController* call raises
	/// it by one, and tutorials and shop cards are keyed to its value.
	/// </summary>
	public int levelNewPlayer = 1;

	/// <summary>
	/// Progress of the power bar. It is a float so AbaixaPowerBar can drain it in fractional steps.
	/// </summary>
	public float numeroMergesFeitos = 0;

	/// <summary>
	/// Length of a fever, in seconds, waited on by PowerFever.
	/// </summary>
	public int tempoPowerFever = 7;

	/// <summary>
	/// True for the whole of a fever. Merges reported during it go to bufferFundir instead of the
	/// bar.
	/// </summary>
	[HideInInspector] public bool movendoPowerBar = false;

	private bool resetLoja = false;

	/// <summary>
	/// ima is set when AtivaIma starts, and imaAtivo is the on/off switch. The AtivaIma loop keeps
	/// running only while both are true.
	/// </summary>
	public bool ima = false;

	public bool imaAtivo = false;

	/// <summary>
	/// Number of one-second waits AtivaIma makes before each automatic merge. A value of zero or
	/// less clears ima, which ends the loop.
	/// </summary>
	public int vantagemIma = 20;

	public Transform fumacaPai;

	public Transform pepitaPool;

	public GameObject fumacaPrefab;

	public GameObject pepitaPregab;

	/// <summary>
	/// Horizontal offset of the point a drag measures distance from. The drag methods flip its sign
	/// to match the character's facing, keeping its size at 0.15.
	/// </summary>
	private float offsetDistanciaFloat = 0.15f;

	private GameStates gameStates = GameStates.INGAME;

	private bool colidiuPersonagem = false;

	private bool segurouPersonagem = false;

	/// <summary>
	/// Stops ApertaTela from running again for the same press. It is cleared on release, and on the
	/// mouse path in any frame without a fresh button-down.
	/// </summary>
	private bool apertouClick = false;

	private GameObject objetoSegurado = null;

	/// <summary>
	/// Vector from the pointer's world position to the grabbed object, captured at press, so the
	/// dragged object keeps its grab point under the finger.
	/// </summary>
	private Vector3 offset;

	private Vector3 screenPoint;

	private PersonagensBehaviour playerScript;

	/// <summary>
	/// inicioCont, contador, tempoLimite and podeSegurar form the press-and-hold timer. Once
	/// contador passes tempoLimite, podeSegurar lets a drag begin without the pointer passing the
	/// distance threshold.
	/// </summary>
	private bool inicioCont;

	private float contador;

	public float tempoLimite;

	private bool podeSegurar;

	/// <summary>
	/// contadorFrames and posAntigaPlayer sample the dragged object every five drag frames to
	/// decide whether to flip its facing.
	/// </summary>
	private int contadorFrames;

	private Vector3 posAntigaPlayer;

	private Touch toqueSegurado;

	/// <summary>
	/// Set once a drag has actually moved the object. SoltaPersonagem then turns the miner collider
	/// mode off and restarts the mining animation.
	/// </summary>
	private bool segurou;

	private bool segundoTap;

	private GameObject segundoPlayer;

	private PersonagensBehaviour segundoPlayerScript;

	private float contadorPlayer;

	/// <summary>
	/// Merges reported while a fever runs; PowerFever resets it to 0 when the fever ends.
	/// </summary>
	private int bufferFundir;

	public GameObject TutorialManagerGOBJ;

	private float contadorInicial;

	private GameGlobals globalsBehaviour;

	private float startTime;

	public GameObject duendePlayer;

	private int toqueID;

	public string caminho_xml_personagem= "Personagens/XML/XML_Personagens_Masc";

	/// <summary>
	/// indiceGodAtual picks the prefab from godsPrefab, temGod marks that a god exists, and
	/// levelGodAtualTemp is the level ComecoDelay respawns it with.
	/// </summary>
	public int indiceGodAtual = 0;

	public bool temGod = false;

	public int levelGodAtualTemp = 0;

	public int levelGod;

	public GameObject[] godsPrefab = new GameObject[5];

	public Loja_Personagens loja_PersonagensController;

	public Loja_Upgrades lojaUpgrades;

	private SpriteRenderer spriteRenderPlayer;

	public GameObject MainUI;

	private UIBehaviour uiController;

	private SoundsBehaviour soundController;

	private bool showBanner;

	/// <summary>
	/// Remembers whether the player had the magnet on. The scenario moves turn it back on from this
	/// value after scenario 4 forces it off.
	/// </summary>
	public bool imaEstavaAtivado = true;

	private ScreenClass screenBehaviour;

	/// <summary>
	/// ultimoPlayer, proximoPlayer and toquesMesmoPlayer track a run of quick taps on one object
	/// for AddCliquePlayer.
	/// </summary>
	public GameObject ultimoPlayer;

	public GameObject proximoPlayer;

	/// <summary>
	/// Keeps the watch loop in NumeroToquesPlayer alive. Clearing it ends the tap run at the next
	/// 0.8 s check.
	/// </summary>
	public bool boolContadorTempoTelaCliques;

	public int toquesMesmoPlayer;

	public GameObject PepitaBonusClique;

	/// <summary>
	/// Per-level nugget offsets read by GetVectorPepitaPlayer, indexed by level minus one. Entries
	/// of the _MASC array override these when they are not Vector3.zero.
	/// </summary>
	public Vector3[] listaPosPepitasPlayers;

	public Vector3[] listaPosPepitasPlayers_MASC;

	public bool CheckifShowBanner
	{
		get
		{
			return showBanner;
		}
		set
		{
			showBanner = value;
		}
	}

	/// <summary>
	/// The static instance is set before anything else, so objects called later in Start can
	/// already reach this controller.
	/// </summary>
	private void Start()
	{
		controllerScript = this;
		globalsBehaviour = UnityEngine.Object.FindObjectOfType(typeof(GameGlobals)) as GameGlobals;
		screenBehaviour = GetComponent<ScreenClass>();
		soundController = UnityEngine.Object.FindObjectOfType(typeof(SoundsBehaviour)) as SoundsBehaviour;
		inicioCont = false;
		contador = 0f;
		contadorFrames = 0;
		podeSegurar = false;
		segurou = false;
		colidiuPersonagem = false;
		objetoSegurado = null;
		uiController = MainUI.gameObject.GetComponent<UIBehaviour>();
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the device screen on.
		Screen.sleepTimeout = -1;
		// Scenarios are laid out before the pool of scenario 0 (cenarioAtual starts at 0) is
		// cached as the current miners pool.
		CarregaCenariosStart();
		minersPoolAtual = globalsBehaviour.GetPoolIndice(cenarioAtual).transform;
		ApagaDeadMiner();
		// imaAtivo and temGod are read only at the end of the first frame, so values set during
		// that frame's other startups are used.
		StartCoroutine(ComecoDelay());
		// Starts a loop that lasts as long as this component; see GC below.
		StartCoroutine(GC());
		HasConnection();
	}

	/// <summary>
	/// After waiting for the end of the frame, it stores the current magnet switch as the player's
	/// choice and respawns the saved god at levelGodAtualTemp if temGod is set.
	/// </summary>
	private IEnumerator ComecoDelay()
	{
		yield return new WaitForEndOfFrame();
		imaEstavaAtivado = imaAtivo;
		if (temGod)
		{
			SpawnaGod(levelGodAtualTemp);
		}
	}

	/// <summary>
	/// Places scenario i at local Y = -cenariosEspaco × i, with z = 1. With 11.86 this gives 0,
	/// -11.86, -23.72, -35.58 and -47.44 for five scenarios.
	/// </summary>
	public void CarregaCenariosStart()
	{
		int i = 0;
		while (i < cenariosGB.Length)
		{
			cenariosGB[i].transform.localPosition = new Vector3(0f, (0f - cenariosEspaco) * (float)i, 1f);
			i++;
		}
	}

	/// <summary>
	/// Dispatches on gameStates each frame. In menu and shop states, Escape closes open popups and
	/// then the screen itself. POPUPS closes every popup each frame. INGAME handles the exit popup,
	/// the hold timer and pointer input. MOVENDO and NOVO_PERSONAGEM do nothing here, which freezes
	/// input during scenario moves and new-player screens.
	/// </summary>
	private void Update()
	{
		switch (gameStates)
		{
		case GameStates.MENU:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (POPUPManager.instance.PopUpAtivo)
				{
					POPUPManager.instance.DesativaTodosPops();
				}
				DesativaMenuPrincipal();
			}
			break;
		case GameStates.LOJA_PERSONAGENS:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (POPUPManager.instance.PopUpAtivo)
				{
					POPUPManager.instance.DesativaTodosPops();
				}
				DesativaLojaPersonagem();
			}
			break;
		case GameStates.LOJA_UPGRADES:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (POPUPManager.instance.PopUpAtivo)
				{
					POPUPManager.instance.DesativaTodosPops();
				}
				DesativaLojaUpgrades();
			}
			break;
		case GameStates.LOJA_SHOP:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (POPUPManager.instance.PopUpAtivo)
				{
					POPUPManager.instance.DesativaTodosPops();
				}
				DesativaLojaShop();
			}
			break;
		case GameStates.POPUPS:
			POPUPManager.instance.DesativaTodosPops();
			break;
		// Escape first closes ordinary popups. Otherwise it closes the exit popup if that is open,
		// or opens it when nothing is showing.
		case GameStates.INGAME:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (POPUPManager.instance.PopUpAtivo && !POPUPManager.instance.PopUpSairAtivo)
				{
					POPUPManager.instance.DesativaTodosPops();
				}
				else if (POPUPManager.instance.PopUpSairAtivo)
				{
					POPUPManager.instance.DesativarPopUpSair();
				}
				else if (!POPUPManager.instance.PopUpAtivo && !POPUPManager.instance.PopUpSairAtivo)
				{
					POPUPManager.instance.AtivaPopUpSair();
				}
			}
			if (inicioCont)
			{
				ContagemClique();
			}
			// On touch devices only the first touch is read. Other platforms use mouse button 0.
			if (Input.touchSupported)
			{
				if (Input.touchCount <= 0)
				{
					break;
				}
				// The finger id is cached so SeguraPersonagem drags only while the first touch
				// keeps that same id.
				toqueSegurado = Input.GetTouch(0);
				toqueID = toqueSegurado.fingerId;
				switch (toqueSegurado.phase)
				{
				case TouchPhase.Began:
				{
					if (!apertouClick)
					{
						ApertaTela(toqueSegurado.position);
					}
					break;
				}
				case TouchPhase.Moved:
					SeguraPersonagem();
					break;
				case TouchPhase.Stationary:
					break;
				case TouchPhase.Ended:
					SoltaPersonagem();
					apertouClick = false;
					break;
				}
			}
			else
			{
				// apertouClick lasts only within the press frame here, because every frame without
				// a fresh button-down clears it.
				if (Input.GetMouseButtonDown(0) && !apertouClick)
				{
					ApertaTela(Input.mousePosition);
				}
				else
				{
					apertouClick = false;
				}
				// Holding the button drives the drag. Releasing it stops the hold timer, so a
				// later press starts counting from where contador left off until SoltaPersonagem
				// zeroes it.
				if (Input.GetMouseButton(0))
				{
					SeguraPersonagemMouse();
				}
				else
				{
					inicioCont = false;
				}
				if (Input.GetMouseButtonUp(0))
				{
					SoltaPersonagem();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Setting MOVENDO before the coroutine starts means a second call during the slide is ignored,
	/// and Update takes no input until TrocaCenario restores INGAME.
	/// </summary>
	public void MudaCenario(bool sobe)
	{
		if (gameStates == GameStates.INGAME)
		{
			gameStates = GameStates.MOVENDO;
			StartCoroutine(TrocaCenario(sobe));
		}
	}

	/// <summary>
	/// Moves one scenario up or down. It updates music, magnet and god UI, slides the container,
	/// then deactivates the scenario it left and refreshes GPS. Callers must keep cenarioAtual
	/// within the bounds of cenariosGB, because nothing here clamps it.
	/// </summary>
	public IEnumerator TrocaCenario(bool sobe)
	{
		movendoCenario = true;
		startTime = Time.time;
		// Called here for the scenario being left, and again inside the loop for the target once
		// the container is within 500 units.
		GameGlobals.globalScript.AtivaAnimacaoMinerarListaPool(cenarioAtual);
		// Going up into index 4 starts the supreme music and records the magnet switch before it
		// is forced off on landing.
		if (sobe)
		{
			cenarioAtual++;
			SoundsBehaviour.instance.PlaySomCenarioUP();
			if (cenarioAtual == 4)
			{
				SoundsBehaviour.instance.StartFadeInSupremos();
				SoundsBehaviour.instance.DesativaGritosCidade();
				imaEstavaAtivado = imaAtivo;
			}
		}
		else
		{
			cenarioAtual--;
			SoundsBehaviour.instance.PlaySomCenarioDown();
			if (cenarioAtual == 3 && ima && imaEstavaAtivado)
			{
				AtivaDesativaIma();
			}
			if (cenarioAtual == 3 && temGod)
			{
				UIBehaviour.uiController.AtivaBolasPai(false);
				UIBehaviour.uiController.DesativaLevelsGod();
				UIBehaviour.uiController.AtivaRecriarUniverso(false);
				SoundsBehaviour.instance.MutaSomBGSupremo();
			}
		}
		uiController.AtivaSetas(true);
		// The container moves up by the same amount the target was placed down. For scenario 2
		// with the default gap, novoY is 23.72, which cancels the scenario's -23.72.
		float novoY = cenariosEspaco * (float)cenarioAtual;
		Vector3 tempVecDestino = new Vector3(0f, novoY, 1f);
		// The target is activated before the slide so it is visible while moving. The scenario
		// left stays active until after landing.
		cenariosGB[cenarioAtual].SetActive(true);
		// The duende object is shown, and marked as moved, only when the scenario entered holds
		// the duende pool and the duende is active.
		if (cenarioAtual == DuendeBehaviour.duendeController.GetDuendePool() && DuendeBehaviour.duendeController.GetDuendeAtivo())
		{
			duendePlayer.SetActive(true);
			DuendeBehaviour.duendeController.moveu = true;
		}
		DesativaTodasPepitas();
		bool tempEntra2 = false;
		// The loop stops within 3 units of the target, then the position is snapped exactly.
		while (Vector2.Distance(cenariosTransform.localPosition, tempVecDestino) > 3f)
		{
			if (Vector2.Distance(cenariosTransform.localPosition, tempVecDestino) < 500f && !tempEntra2)
			{
				tempEntra2 = true;
				GameGlobals.globalScript.AtivaAnimacaoMinerarListaPool(cenarioAtual);
			}
			// SmoothStep clamps t to 0..1, so after tempoMovimentacaoCenario seconds (0.7 by
			// default) it returns novoY and the loop ends. Easing starts each frame from the
			// current y, not the start.
			float t = (Time.time - startTime) / tempoMovimentacaoCenario;
			cenariosTransform.localPosition = new Vector3(0f, Mathf.SmoothStep(cenariosTransform.localPosition.y, novoY, t), 1f);
			yield return null;
		}
		cenariosTransform.localPosition = tempVecDestino;
		if (cenarioAtual == 4 && temGod)
		{
			SoundsBehaviour.instance.PlaySomInicialGritosCidade();
			UIBehaviour.uiController.AtivaBolasPai(true);
			if (GodsBehaviour.godScript.levelAtual > 3)
			{
				UIBehaviour.uiController.AtivaEscritaUILevelGod();
				UIBehaviour.uiController.AtualizaEscritoLevelsGod();
				UIBehaviour.uiController.AtivaRecriarUniverso(true);
			}
		}
		if (cenarioAtual != DuendeBehaviour.duendeController.GetDuendePool())
		{
			duendePlayer.SetActive(false);
		}
		// The short pause keeps movendoCenario and MOVENDO set a little past landing before input
		// and refreshes resume.
		yield return new WaitForSeconds(0.2f);
		movendoCenario = false;
		minersPoolAtual = globalsBehaviour.GetPoolIndice(cenarioAtual).transform;
		gameStates = GameStates.INGAME;
		// The neighbour left behind is one index below when going up and one above when going
		// down.
		if (sobe)
		{
			cenariosGB[cenarioAtual - 1].gameObject.SetActive(false);
		}
		else
		{
			cenariosGB[cenarioAtual + 1].gameObject.SetActive(false);
		}
		// Scenario 4 forces imaAtivo true and then toggles it, so the magnet ends up off there.
		// Other scenarios force it false and toggle it on, but only if the player had it on.
		if (cenarioAtual == 4)
		{
			if (ima)
			{
				imaAtivo = true;
				AtivaDesativaIma();
			}
		}
		else if (ima && imaEstavaAtivado)
		{
			imaAtivo = false;
			AtivaDesativaIma();
		}
		// The flag marks a move caused by a newly unlocked scenario. It awards achievement 15
		// once, if the achievement list is loaded.
		if (UIBehaviour.uiController.moveuCenarioPqNovo)
		{
			UIBehaviour.uiController.moveuCenarioPqNovo = false;
			if (AchievementsManager.instance != null && AchievementsManager.instance.conquistasCompletas.Length > 0 && !AchievementsManager.instance.GetConquistaFeita(15))
			{
				AchievementsManager.instance.AddConquistaFeita(15);
			}
		}
		globalsBehaviour.AtualizaGPS();
	}

	public void ApagaUINovoPLayer()
	{
		contadorPlayer = 0f;
		gameStates = GameStates.INGAME;
	}

	/// <summary>
	/// levelNewPlayer goes up by one however level is passed. The best level reached is saved if it
	/// rose, the menu learns every level before the new one, and the new-player UI and shop card
	/// use level minus one. The closing calls set INGAME, so NOVO_PERSONAGEM must be assigned after
	/// them.
	/// </summary>
	public void NewPlayerController(int level)
	{
		levelNewPlayer = levelNewPlayer + 1;
		if (levelNewPlayer > MenuBehaviour.menuScript._statusLevelAlto)
		{
			MenuBehaviour.menuScript._statusLevelAlto = levelNewPlayer;
			if (!GameGlobals.globalScript.loading)
			{
				SaveLoad.saveLoadScript.StatusSave();
			}
		}
		if (GameGlobals.globalScript.sexoMasc)
		{
			MenuBehaviour.menuScript.ConheceTodosAntes(levelNewPlayer - 1, true);
		}
		else
		{
			MenuBehaviour.menuScript.ConheceTodosAntes(levelNewPlayer - 1, false);
		}
		// Reaching level 4 or 6 switches the tutorial on.
		if (levelNewPlayer == 4 || levelNewPlayer == 6)
		{
			TutorialManagerGOBJ.SetActive(true);
			tutorial = true;
		}
		// Example: level 7 becomes 6, the UI gets 6, and AddPlayerCard receives 6 - 4 = 2.
		level--;
		DesativaLojaPersonagem();
		DesativaLojaUpgrades();
		gameStates = GameStates.NOVO_PERSONAGEM;
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
		StartCoroutine(uiController.NovoPLayer(level));
		if (levelNewPlayer >= 6)
		{
			// The shop is activated only long enough for AddPlayerCard to run on an active object,
			// then hidden again.
			loja_PersonagensController.gameObject.SetActive(true);
			loja_PersonagensController.AddPlayerCard(level - 4);
			loja_PersonagensController.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Like NewPlayerController, but with no save, UI or state change. The card index is
	/// levelNewPlayer - 1, so reaching 8 adds card 7.
	/// </summary>
	public void NewPlayerControllerGodIndividual()
	{
		levelNewPlayer++;
		if (levelNewPlayer > MenuBehaviour.menuScript._statusLevelAlto)
		{
			MenuBehaviour.menuScript._statusLevelAlto = levelNewPlayer;
		}
		if (levelNewPlayer >= 6)
		{
			loja_PersonagensController.gameObject.SetActive(true);
			loja_PersonagensController.AddPlayerCard(levelNewPlayer - 1);
			loja_PersonagensController.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same as NewPlayerControllerGodIndividual, except the card index is levelNewPlayer - 5, so
	/// reaching 8 adds card 3.
	/// </summary>
	public void NewPlayerControllerGod()
	{
		levelNewPlayer++;
		if (levelNewPlayer > MenuBehaviour.menuScript._statusLevelAlto)
		{
			MenuBehaviour.menuScript._statusLevelAlto = levelNewPlayer;
		}
		if (levelNewPlayer >= 6)
		{
			loja_PersonagensController.gameObject.SetActive(true);
			loja_PersonagensController.AddPlayerCard(levelNewPlayer - 5);
			loja_PersonagensController.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs each frame while inicioCont is set, adding frame time until contador reaches
	/// tempoLimite. At that point it enables podeSegurar, zeroes the counter and stops itself. With
	/// tempoLimite 0.3 at 60 fps, that takes about 18 frames.
	/// </summary>
	public void ContagemClique()
	{
		if (contador < tempoLimite)
		{
			contador += Time.deltaTime;
			podeSegurar = false;
		}
		else
		{
			podeSegurar = true;
			contador = 0f;
			inicioCont = false;
		}
	}

	/// <summary>
	/// Hit-tests a second pointer position and, if it lands on a Personagem that is not spawning,
	/// starts that character mining and plays its audio.
	/// </summary>
	public void ApertaTelaSegundo(Vector3 touchSegundo)
	{
		// Mask 256 is bit 8, so only colliders on layer 8 are hit. A zero direction with distance
		// 15 finds the collider under the point.
		RaycastHit2D rayhit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchSegundo), Vector2.zero, 15f, 256);
		if (!(rayhit.collider != null) || !rayhit.collider.gameObject.CompareTag("Personagem"))
		{
			return;
		}
		segundoPlayer = rayhit.collider.gameObject;
		segundoPlayerScript = segundoPlayer.GetComponent<PersonagensBehaviour>();
		if (!segundoPlayerScript.spawnando)
		{
			segundoPlayerScript.AnimarMinerando(true);
			segundoPlayerScript.AudioPlay();
		}
	}

	/// <summary>
	/// Handles a new press. It records the press, casts under the pointer and, if a non-spawning
	/// Personagem was hit with no popup open, grabs it, raises its sorting order, speeds up its
	/// animation and starts the tap-run watcher on the first tap.
	/// </summary>
	public void ApertaTela(Vector3 touchInput)
	{
		// Set before the raycast, so even a press that hits nothing blocks repeats until release.
		apertouClick = true;
		RaycastHit2D rayhit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchInput), Vector2.zero, 15f, 256);
		if (!(rayhit.collider != null))
		{
			return;
		}
		if (rayhit.collider.gameObject.CompareTag("Personagem") && !POPUPManager.instance.PopUpAtivo)
		{
			objetoSegurado = rayhit.collider.gameObject;
			PersonagensBehaviour PersonagensScript = objetoSegurado.GetComponent<PersonagensBehaviour>();
			if (!PersonagensScript.spawnando)
			{
				inicioCont = true;
				colidiuPersonagem = true;
				playerScript = PersonagensScript;
				// Only the z of this value is used afterwards, as the depth for later
				// ScreenToWorldPoint calls.
				screenPoint = Camera.main.ScreenToWorldPoint(objetoSegurado.gameObject.transform.position);
				offset = objetoSegurado.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touchInput.x, touchInput.y, screenPoint.z));
				spriteRenderPlayer = rayhit.collider.gameObject.GetComponent<SpriteRenderer>();
				// Order 11 draws the pressed character above the others. SoltaPersonagem puts it
				// back to 0.
				spriteRenderPlayer.sortingOrder = 11;
				PersonagensScript.AnimarMinerando(true);
				// The watcher coroutine is started only when no tap run is counting, which avoids
				// running two at once.
				if (toquesMesmoPlayer == 0)
				{
					StartCoroutine(NumeroToquesPlayer());
				}
				PersonagensScript.MultiplicarAnimacao(3f);
			}
			else
			{
				objetoSegurado = null;
				inicioCont = false;
				colidiuPersonagem = false;
			}
		}
		else
		{
			// Reached both for a miss on non-character colliders and for a character pressed while
			// a popup is open. objetoSegurado keeps its previous value.
			inicioCont = false;
		}
	}

	/// <summary>
	/// Counts consecutive taps on one object. The first tap sets the count to 1, and repeats on the
	/// same object raise it up to 20 with a rising sound. The 21st tap delivers a gold nugget and
	/// resets the run. A tap on any other object resets the run without counting.
	/// </summary>
	public void AddCliquePlayer(GameObject player)
	{
		proximoPlayer = player;
		if (toquesMesmoPlayer == 0)
		{
			ultimoPlayer = player;
			toquesMesmoPlayer++;
			boolContadorTempoTelaCliques = true;
		}
		else if (ultimoPlayer == proximoPlayer)
		{
			if (toquesMesmoPlayer < 20)
			{
				ultimoPlayer = proximoPlayer;
				toquesMesmoPlayer++;
				boolContadorTempoTelaCliques = true;
				SoundsBehaviour.instance.PlaySomCLiquesRapidos(toquesMesmoPlayer);
			}
			else
			{
				EntregaPepitaGold(proximoPlayer.transform);
				toquesMesmoPlayer = 0;
				proximoPlayer = null;
				ultimoPlayer = null;
				boolContadorTempoTelaCliques = false;
			}
		}
		else
		{
			toquesMesmoPlayer = 0;
			proximoPlayer = null;
			ultimoPlayer = null;
			boolContadorTempoTelaCliques = false;
		}
	}

	/// <summary>
	/// Spawns the nugget one unit in front of the character (+x when localScale.x is positive) and
	/// releases yellow smoke at that point.
	/// </summary>
	private void EntregaPepitaGold(Transform playerTransform)
	{
		Vector3 posPepita = playerTransform.position;
		if (playerTransform.localScale.x > 0f)
		{
			posPepita.x += 1f;
		}
		else
		{
			posPepita.x -= 1f;
		}
		SoltaFumacaPepita(posPepita);
		float offsetY = 0.15f;
		// The nugget sits 0.15 below the smoke.
		posPepita.y -= offsetY;
		EsmeraldaPepita.propsController.AtivaPepitaSimplesClique(posPepita);
	}

	/// <summary>
	/// Ends a tap run after a quiet spell. Every 0.8 s it compares the count with the previous
	/// check. For example, taps that stop at 3 are seen at 0.8 s, and the unchanged 3 at 1.6 s
	/// clears the run.
	/// </summary>
	private IEnumerator NumeroToquesPlayer()
	{
		yield return new WaitForSeconds(0.8f);
		float ultimoToqueNumber = 0f;
		while (ultimoToqueNumber != (float)toquesMesmoPlayer && boolContadorTempoTelaCliques)
		{
			ultimoToqueNumber = toquesMesmoPlayer;
			yield return new WaitForSeconds(0.8f);
		}
		toquesMesmoPlayer = 0;
		ultimoPlayer = null;
		proximoPlayer = null;
		boolContadorTempoTelaCliques = false;
	}

	private void SegundoTapSolta()
	{
		segundoTap = false;
		if (segundoPlayerScript != null)
		{
			segundoPlayerScript.MineirosCollider(false);
			segundoPlayerScript.AnimarAndando(false);
		}
		segundoPlayer = null;
	}

	/// <summary>
	/// Ends any press. It clears the hold timer and grab flags. If a character was pressed, its
	/// sorting order goes back to 0 and walking stops. If it was actually dragged, the miner
	/// collider mode is turned off and mining resumes.
	/// </summary>
	public void SoltaPersonagem()
	{
		inicioCont = false;
		contador = 0f;
		contadorFrames = 0;
		podeSegurar = false;
		if (colidiuPersonagem)
		{
			spriteRenderPlayer.sortingOrder = 0;
			playerScript.AnimarAndando(false);
			if (segurou)
			{
				playerScript.MineirosCollider(false);
				playerScript.AnimarMinerando(true);
			}
		}
		segurouPersonagem = false;
		podeSegurar = false;
		segurou = false;
		colidiuPersonagem = false;
		objetoSegurado = null;
		apertouClick = false;
	}

	/// <summary>
	/// Mouse drag. A drag begins once the hold timer has expired or the pointer is more than 0.55
	/// from the reference point. The object then follows the pointer plus offset, drawn on top and
	/// walking.
	/// </summary>
	private void SeguraPersonagemMouse()
	{
		if (!colidiuPersonagem)
		{
			return;
		}
		PersonagensBehaviour PersonagensScript = objetoSegurado.GetComponent<PersonagensBehaviour>();
		if (!PersonagensScript.spawnando)
		{
			// The reference point is 0.15 behind the character's facing: x - 0.15 when
			// localScale.x is positive, x + 0.15 otherwise.
			if (objetoSegurado.transform.localScale.x > 0f)
			{
				if (offsetDistanciaFloat > 0f)
				{
					offsetDistanciaFloat = 0f - offsetDistanciaFloat;
				}
			}
			else if (offsetDistanciaFloat < 0f)
			{
				offsetDistanciaFloat = 0f - offsetDistanciaFloat;
			}
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			Vector3 objetoSeguradoPos = new Vector3(objetoSegurado.transform.position.x + offsetDistanciaFloat, objetoSegurado.transform.position.y, screenPoint.z);
			float distanceFromCentro = Vector3.Distance(mousePos, objetoSeguradoPos);
			// After the threshold is crossed once, podeSegurar stays true for the rest of the
			// press, so moving back inside 0.55 keeps dragging.
			if (podeSegurar || distanceFromCentro > 0.55f)
			{
				if (distanceFromCentro > 0.55f)
				{
					podeSegurar = true;
				}
				segurouPersonagem = true;
				segurou = true;
				// Adding the grab offset keeps the same point of the sprite under the pointer.
				Vector3 newPosition = mousePos + offset;
				SpriteRenderer _spriteRender = objetoSegurado.GetComponent<SpriteRenderer>();
				_spriteRender.sortingOrder = 101;
				// Facing is checked once every five drag frames against the position at the start
				// of that window. For example, moving from x 1.0 to 1.3 calls Flip(true), while a
				// move to 1.2 changes nothing.
				if (contadorFrames == 0)
				{
					posAntigaPlayer = objetoSegurado.transform.position;
				}
				contadorFrames++;
				if (contadorFrames >= 5)
				{
					if (newPosition.x > posAntigaPlayer.x)
					{
						if (newPosition.x - posAntigaPlayer.x > 0.25f)
						{
							PersonagensScript.Flip(true);
						}
					}
					else if (newPosition.x < posAntigaPlayer.x)
					{
						if (newPosition.x - posAntigaPlayer.x < -0.25f)
						{
							PersonagensScript.Flip(false);
						}
					}
					contadorFrames = 0;
				}
				// SetInicioContador(false) below is called on every dragged frame, along with
				// switching from mining to walking.
				objetoSegurado.transform.position = newPosition;
				PersonagensScript.AnimarMinerando(false);
				PersonagensScript.AnimarAndando(true);
				PersonagensScript.SetInicioContador(false);
			}
		}
	}

	/// <summary>
	/// Touch version of SeguraPersonagemMouse. It acts only for the finger id captured in Update,
	/// and its start threshold is 0.45 instead of 0.55.
	/// </summary>
	private void SeguraPersonagem()
	{
		if (toqueID == Input.GetTouch(0).fingerId && colidiuPersonagem)
		{
			PersonagensBehaviour PersonagensScript = objetoSegurado.GetComponent<PersonagensBehaviour>();
			if (!PersonagensScript.spawnando)
			{
				if (objetoSegurado.transform.localScale.x > 0f)
				{
					if (offsetDistanciaFloat > 0f)
					{
						offsetDistanciaFloat = 0f - offsetDistanciaFloat;
					}
				}
				else if (offsetDistanciaFloat < 0f)
				{
					offsetDistanciaFloat = 0f - offsetDistanciaFloat;
				}
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(toqueSegurado.position.x, toqueSegurado.position.y, screenPoint.z));
				Vector3 objetoSeguradoPos = new Vector3(objetoSegurado.transform.position.x + offsetDistanciaFloat, objetoSegurado.transform.position.y, screenPoint.z);
				float distanceFromCentro = Vector3.Distance(objetoSeguradoPos, mousePos);
				if (podeSegurar || distanceFromCentro > 0.45f)
				{
					if (distanceFromCentro > 0.45f)
					{
						podeSegurar = true;
					}
					segurouPersonagem = true;
					segurou = true;
					Vector3 newPosition = mousePos + offset;
					SpriteRenderer _spriteRender = objetoSegurado.GetComponent<SpriteRenderer>();
					_spriteRender.sortingOrder = 101;
					if (contadorFrames == 0)
					{
						posAntigaPlayer = objetoSegurado.transform.position;
					}
					contadorFrames++;
					if (contadorFrames >= 5)
					{
						if (newPosition.x > posAntigaPlayer.x)
						{
							if (newPosition.x - posAntigaPlayer.x > 0.25f)
							{
								PersonagensScript.Flip(true);
							}
						}
						else if (newPosition.x < posAntigaPlayer.x)
						{
							if (newPosition.x - posAntigaPlayer.x < -0.25f)
							{
								PersonagensScript.Flip(false);
							}
						}
						contadorFrames = 0;
					}
					objetoSegurado.transform.position = newPosition;
					PersonagensScript.AnimarMinerando(false);
					PersonagensScript.AnimarAndando(true);
					PersonagensScript.SetInicioContador(false);
				}
			}
		}
	}

	public GameStates GetGameState()
	{
		return gameStates;
	}

	public GameObject GetObjetoSegurado()
	{
		return objetoSegurado;
	}

	public string GetCaminhoXml()
	{
		return caminho_xml_personagem;
	}

	/// <summary>
	/// Always sets INGAME, so callers that want another state have to set it after calling this.
	/// </summary>
	public void DesativaLojaPersonagem()
	{
		uiController.AtivaSetas(true);
		gameStates = GameStates.INGAME;
		loja_PersonagensController.DesativaMenu();
		globalsBehaviour.AtualizaGPS();
	}

	/// <summary>
	/// Acts as a toggle. From INGAME or another shop, it closes the other screens (each resetting
	/// to INGAME) and then opens the character shop. In any other state it closes the character
	/// shop.
	/// </summary>
	public void AbreLojaPersonagem()
	{
		if (movendoCenario)
		{
			return;
		}
		// Opening also clears the shop's pending notification.
		if (gameStates == GameStates.INGAME || gameStates == GameStates.LOJA_UPGRADES || gameStates == GameStates.LOJA_SHOP)
		{
			DesativaLojaShop();
			DesativaLojaUpgrades();
			DesativaMenuPrincipal();
			uiController.AtivaSetas(false);
			gameStates = GameStates.LOJA_PERSONAGENS;
			loja_PersonagensController.AtivaMenu();
			if (loja_PersonagensController.GetNotificacaoBool())
			{
				loja_PersonagensController.SetNotificacaoPlayer(false);
			}
		}
		else
		{
			DesativaLojaPersonagem();
		}
	}

	/// <summary>
	/// Opening toggles the same way as AbreLojaPersonagem. Opening while tutorial step 31 is
	/// current confirms that step.
	/// </summary>
	public void AbreLojaShop()
	{
		if (movendoCenario)
		{
			return;
		}
		if (gameStates == GameStates.INGAME || gameStates == GameStates.LOJA_PERSONAGENS || gameStates == GameStates.LOJA_UPGRADES)
		{
			DesativaLojaUpgrades();
			DesativaLojaPersonagem();
			DesativaMenuPrincipal();
			uiController.AtivaSetas(false);
			if (controllerScript.tutorial && TutorialManager.instance != null && TutorialManager.instance.indiceTutorial == 31)
			{
				TutorialManager.instance.ConfirmaTuto(31);
			}
			gameStates = GameStates.LOJA_SHOP;
			Loja_Shop.shopScript.AbrirLojaShop();
		}
		else
		{
			DesativaLojaShop();
		}
	}

	/// <summary>
	/// Acts only from LOJA_SHOP, so the openers can call it without disturbing other states.
	/// Closing refreshes GPS and restarts the mining animations of the current pool.
	/// </summary>
	public void DesativaLojaShop()
	{
		if (gameStates == GameStates.LOJA_SHOP)
		{
			uiController.AtivaSetas(true);
			gameStates = GameStates.INGAME;
			Loja_Shop.shopScript.FecharLojaShop();
			globalsBehaviour.AtualizaGPS();
			globalsBehaviour.AtivaAnimacaoMinerarListaPool(GetCenarioAtual());
		}
	}

	public void AbreMenuPrincipal()
	{
		if (movendoCenario)
		{
			return;
		}
		if (gameStates == GameStates.INGAME)
		{
			DesativaLojaUpgrades();
			DesativaLojaPersonagem();
			DesativaLojaShop();
			uiController.AtivaSetas(false);
			gameStates = GameStates.MENU;
			MenuBehaviour.menuScript.AbreMenu();
		}
		else
		{
			DesativaMenuPrincipal();
		}
	}

	public void DesativaMenuPrincipal()
	{
		if (gameStates == GameStates.MENU)
		{
			DesativaLojaPersonagem();
			DesativaLojaUpgrades();
			gameStates = GameStates.INGAME;
			MenuBehaviour.menuScript.FechaMenu();
		}
	}

	public int GetLevelNewPlayer()
	{
		return levelNewPlayer;
	}

	public AudioClip GetAudioLoader(string path)
	{
		AudioClip audioTemp = Resources.Load<AudioClip>(path);
		return audioTemp;
	}

	public Sprite GetSpriteLoader(string path)
	{
		return Resources.Load<Sprite>(path);
	}

	public RuntimeAnimatorController GetAnimatorLoader(string path)
	{
		return Resources.Load<RuntimeAnimatorController>(path);
	}

	/// <summary>
	/// Changes the state directly, without any of the screen or UI work the open and close methods
	/// do.
	/// </summary>
	public void SetGameState(GameStates tempState)
	{
		gameStates = tempState;
	}

	public GameObject[] GetCenariosLista()
	{
		return cenariosGB;
	}

	public int GetCenarioAtual()
	{
		return cenarioAtual;
	}

	public bool GetMovendoCenario()
	{
		return movendoCenario;
	}

	/// <summary>
	/// Every 15 s it unloads unused Resources assets and forces a full garbage collection, for the
	/// component's lifetime. The global:: prefix is needed because this method is itself named GC.
	/// </summary>
	public IEnumerator GC()
	{
		while (true)
		{
			yield return new WaitForSeconds(15f);
			Resources.UnloadUnusedAssets();
			global::System.GC.Collect();
		}
	}

	/// <summary>
	/// For floats, Random.Range includes both ends, so the result lies between tempoMinMineracao
	/// and tempoMaxMineracao inclusive.
	/// </summary>
	public float GetTempoMineracao()
	{
		float tempoTotal = UnityEngine.Random.Range(tempoMinMineracao, tempoMaxMineracao);
		return tempoTotal;
	}

	public void SetNumeroMergesFever(int temp)
	{
		numeroMergesFever = temp;
	}

	public int GetNumeroMergesFever()
	{
		return numeroMergesFever;
	}

	/// <summary>
	/// Sets progress without checking the fever threshold; only AddNumeroMergesFeitos can start a
	/// fever.
	/// </summary>
	public void SetNumeroMergesFeitos(float tempor)
	{
		numeroMergesFeitos = tempor;
		uiController.AtualizaPowerbar();
	}

	public float GetNumeroMergesFeitos()
	{
		return numeroMergesFeitos;
	}

	/// <summary>
	/// Adds merges to the bar and starts a fever once it reaches numeroMergesFever. For example, at
	/// 48 of 50, adding 2 gives 50, which starts it. During a NOVO_PERSONAGEM screen the fever is
	/// queued until the screen closes.
	/// </summary>
	public void AddNumeroMergesFeitos(int temp)
	{
		if (!movendoPowerBar)
		{
			numeroMergesFeitos += temp;
			uiController.AtualizaPowerbar();
			// PowerFever sets movendoPowerBar before its first yield, so merges arriving later in
			// the same frame already go to bufferFundir.
			if (numeroMergesFeitos >= (float)numeroMergesFever)
			{
				if (gameStates != GameStates.NOVO_PERSONAGEM)
				{
					StartCoroutine(PowerFever());
				}
				else
				{
					StartCoroutine(EsperaNewPlayerFever());
				}
			}
		}
		else
		{
			bufferFundir += temp;
		}
	}

	/// <summary>
	/// Polls every frame until the new-player screen is left, then starts the fever.
	/// </summary>
	public IEnumerator EsperaNewPlayerFever()
	{
		while (gameStates == GameStates.NOVO_PERSONAGEM)
		{
			yield return 0;
		}
		StartCoroutine(PowerFever());
	}

	/// <summary>
	/// Runs one fever. It doubles GPS and mining speed, starts the drain and fever audio, shows the
	/// fever nugget pool, then waits tempoPowerFever seconds. Afterwards it restores sound and GPS,
	/// zeroes the bar and the buffer however far the drain got, and finally refreshes the
	/// scenarios.
	/// </summary>
	public IEnumerator PowerFever()
	{
		movendoPowerBar = true;
		globalsBehaviour.DobraGPS();
		UIBehaviour.uiController.StartCoroutine("InterrogacaoFever");
		soundController.MutaSomBG();
		soundController.StartCoroutine("PlayPowerFever");
		// Started by name but stopped through the returned Coroutine handle when the fever time
		// ends.
		Coroutine coroutineTemp = StartCoroutine("AbaixaPowerBar");
		pepitaPoolFeverGB.SetActive(true);
		GameGlobals.globalScript.DobraVelocidadeMineracao(2);
		yield return new WaitForSeconds(tempoPowerFever);
		soundController.StartCoroutine("MutaSomPowerFever");
		soundController.VoltaSomBG();
		StopCoroutine(coroutineTemp);
		// The first fever ever triggers tutorial step 25. AguardoPrimeiroFeverTuto yields while
		// movendoPowerBar is still true here, and proceeds on a later frame after the flag is
		// cleared below.
		if (MenuBehaviour.menuScript._statusPowerFever < 1)
		{
			StartCoroutine("AguardoPrimeiroFeverTuto");
		}
		MenuBehaviour.menuScript._statusPowerFever++;
		numeroMergesFeitos = 0f;
		bufferFundir = 0;
		globalsBehaviour.VoltaGPS();
		uiController.AtualizaPowerbar();
		movendoPowerBar = false;
		// The refresh is skipped if a scenario move is under way at that moment.
		yield return new WaitForSeconds(0.2f);
		if (!movendoCenario)
		{
			StartCoroutine(RecarregaCenarios());
		}
	}

	public IEnumerator AguardoPrimeiroFeverTuto()
	{
		while (movendoPowerBar)
		{
			yield return 0;
		}
		TutorialManagerGOBJ.SetActive(true);
		tutorial = true;
		yield return new WaitForEndOfFrame();
		TutorialManager.instance.ConfirmaTuto(25);
	}

	/// <summary>
	/// Drains the bar every 0.1 s by numeroMergesFever / tempoPowerFever × 0.11, refreshing GPS
	/// each step.
	/// </summary>
	public IEnumerator AbaixaPowerBar()
	{
		movendoPowerBar = true;
		int numeroFeverTemp = numeroMergesFever;
		int tempoTemp = tempoPowerFever;
		// With 50 and 7 seconds, the step is about 0.786, or 7.86 per second, so a full bar
		// empties in about 6.4 s, just before the fever ends.
		float feverTemp = (float)numeroFeverTemp / (float)tempoTemp * 0.11f;
		while (numeroMergesFeitos > 0f)
		{
			globalsBehaviour.AtualizaGPS();
			yield return new WaitForSeconds(0.1f);
			numeroMergesFeitos -= feverTemp;
			uiController.AtualizaPowerbar();
		}
	}

	public bool GetMovendoPowerBar()
	{
		return movendoPowerBar;
	}

	/// <summary>
	/// Animates a miner whose level now belongs to a deeper scenario. It initialises the miner at
	/// level, then removes its tag and disables its script so taps ignore it. It walks the miner
	/// down under transicao, then reparents it to the target pool and restores everything. If this
	/// level unlocked a scenario, it may run a tutorial step before refreshing the scenarios.
	/// </summary>
	public IEnumerator EntregaMinerAnimado(int level, GameObject novoMiner, int novoCenario)
	{
		GameObject cenarioNovaPool = GameGlobals.globalScript.GetPoolIndice(novoCenario);
		// This local cenarioAtual is the pool one above novoCenario and hides the field of the
		// same name.
		GameObject cenarioAtual = GameGlobals.globalScript.GetPoolIndice(novoCenario - 1);
		if (novoMiner == null)
		{
			novoMiner = Instantiate(playerPrefab);
		}
		PersonagensBehaviour _playerScript = novoMiner.GetComponent<PersonagensBehaviour>();
		_playerScript.movendoAnimado = true;
		novoMiner.gameObject.SetActive(true);
		// The allowed scenario is read before and after Inicializar. A rise means this level
		// unlocked a new scenario, which delays the walk by tempoNovoMiner - 1.5 s.
		int cenarioConhecido = uiController.GetCenarioPermitido(true, 0);
		int cenarioNovo = 0;
		_playerScript.Inicializar(level);
		cenarioNovo = uiController.GetCenarioPermitido(true, 0);
		bool newCenario = false;
		if (cenarioConhecido < cenarioNovo)
		{
			newCenario = true;
			yield return new WaitForSeconds(uiController.tempoNovoMiner - 1.5f);
		}
		// Removing the Personagem tag keeps ApertaTela from grabbing the miner while it walks.
		novoMiner.tag = "Untagged";
		_playerScript.enabled = false;
		yield return new WaitForEndOfFrame();
		Animator _anim = novoMiner.GetComponent<Animator>();
		_anim.SetBool("Minerar", false);
		yield return new WaitForEndOfFrame();
		_anim.SetBool("Andar", true);
		// While parented to transicao, the miner is counted by CheckIfPlayerInTransition and
		// GetPlayersInTransition.
		novoMiner.transform.parent = transicao.transform;
		// The walk length is the world gap between two neighbouring pools times novoCenario.
		float espacamento = Vector2.Distance(cenarioAtual.transform.position, cenarioNovaPool.transform.position);
		Vector3 posFinal = novoMiner.transform.position;
		posFinal.y -= espacamento * (float)novoCenario;
		Transform myTransform = novoMiner.transform;
		float step = 0f;
		// The miner moves at 3.5 units per second and stops within 0.2 of the target.
		while (Vector2.Distance(myTransform.localPosition, posFinal) > 0.2f)
		{
			step = Time.deltaTime * 3.5f;
			myTransform.localPosition = Vector2.MoveTowards(myTransform.localPosition, posFinal, step);
			yield return 0;
		}
		_playerScript.movendoAnimado = false;
		// The target pool is fetched before the walk, so the miner lands in it even if the view
		// has moved.
		myTransform.SetParent(cenarioNovaPool.transform);
		_playerScript.enabled = true;
		novoMiner.tag = "Personagem";
		_anim.SetBool("Andar", false);
		yield return new WaitForEndOfFrame();
		_playerScript.RetornaPos_Fundo();
		_anim.SetBool("Minerar", true);
		_playerScript.AnimarMinerando(true);
		// The first unlock of scenario 1 at level 7 runs tutorial step 27, and of scenario 2 at
		// level 13 runs step 32. Both wait until TutorialManager.instance exists.
		if (newCenario)
		{
			if (UIBehaviour.uiController.GetCenarioPermitido(true, 0) == 1 && levelNewPlayer == 7)
			{
				IniciaTutorial();
				yield return new WaitForEndOfFrame();
				while (TutorialManager.instance == null)
				{
					yield return 0;
				}
				TutorialManager.instance.ConfirmaTuto(27);
			}
			else if (UIBehaviour.uiController.GetCenarioPermitido(true, 0) == 2 && levelNewPlayer == 13)
			{
				IniciaTutorial();
				yield return new WaitForEndOfFrame();
				while (TutorialManager.instance == null)
				{
					yield return 0;
				}
				TutorialManager.instance.ConfirmaTuto(32);
			}
		}
		if (GameGlobals.globalScript != null)
		{
			GameGlobals.globalScript.AtualizaIndicesAll();
		}
		// If a scenario move is running, the refresh waits in EsperaGPS until it ends.
		if (!GetMovendoCenario())
		{
			StartCoroutine(RecarregaCenarios());
		}
		else
		{
			StartCoroutine(EsperaGPS());
		}
	}

	public IEnumerator EsperaGPS()
	{
		while (GetMovendoCenario())
		{
			yield return 0;
		}
		StartCoroutine(RecarregaCenarios());
	}

	/// <summary>
	/// Places a miner of level indice + 1 in the scenario that UI allows for that level, at a
	/// random spot. With spawn false it also records the miner, saves the status and refreshes the
	/// scenarios. Passing spawn true skips that bookkeeping.
	/// </summary>
	public void EntregaMiner(int indice, bool spawn = false)
	{
		// Example: indice 5 asks GetCenarioPermitido for level 6's scenario.
		int cenarioTemp = uiController.GetCenarioPermitido(false, indice + 1);
		GameObject cenarioAtual = cenariosGB[cenarioTemp];
		GameObject novoMiner = GetDeadMiner();
		GameObject cenarioPool = globalsBehaviour.GetPoolIndice(cenarioTemp);
		if (novoMiner == null)
		{
			novoMiner = Instantiate(playerPrefab);
		}
		PersonagensBehaviour _PlayerScript = novoMiner.GetComponent<PersonagensBehaviour>();
		// The target scenario is activated so the new miner is placed under an active hierarchy.
		cenarioAtual.gameObject.SetActive(true);
		novoMiner.gameObject.SetActive(true);
		novoMiner.transform.parent = cenarioPool.transform;
		novoMiner.transform.localPosition = screenBehaviour.GetVetorRandom();
		_PlayerScript.Inicializar(indice + 1);
		if (!spawn)
		{
			if (GameGlobals.globalScript != null)
			{
				GameGlobals.globalScript.AtualizaIndicesAll();
			}
			MenuBehaviour.menuScript.AddMinerListaIndice(indice);
			if (!GameGlobals.globalScript.loading)
			{
				SaveLoad.saveLoadScript.StatusSave();
			}
			StartCoroutine(RecarregaCenarios());
		}
	}

	/// <summary>
	/// Delivers a miner of level indice + 1 into the scenario 0 pool at pos's world position and
	/// returns its transform. Unlike EntregaMiner, it does not add the miner to the menu list or
	/// save the status first.
	/// </summary>
	public Transform EntregaMinerInPos(int indice, Transform pos)
	{
		int cenarioTemp = 0;
		GameObject novoMiner = GetDeadMiner();
		GameObject cenarioPool = globalsBehaviour.GetPoolIndice(cenarioTemp);
		if (novoMiner == null)
		{
			novoMiner = Instantiate(playerPrefab);
		}
		PersonagensBehaviour _PlayerScript = novoMiner.GetComponent<PersonagensBehaviour>();
		novoMiner.gameObject.SetActive(true);
		novoMiner.transform.parent = cenarioPool.transform;
		novoMiner.transform.position = pos.position;
		_PlayerScript.Inicializar(indice + 1);
		if (GameGlobals.globalScript != null)
		{
			GameGlobals.globalScript.AtualizaIndicesAll();
		}
		StartCoroutine(RecarregaCenarios());
		return novoMiner.transform;
	}

	/// <summary>
	/// Returns the first pooled miner, inactive, or null when the pool is empty. The object stays
	/// under deadMiners until the caller reparents it, so a caller that does not reparent would get
	/// the same object back on the next call.
	/// </summary>
	public GameObject GetDeadMiner()
	{
		if (deadMiners.childCount > 0)
		{
			GameObject deadminerTemp = deadMiners.GetChild(0).gameObject;
			deadminerTemp.SetActive(false);
			// Its next Inicializar is a delivery, which the caller counts, not a merge.
			deadminerTemp.GetComponent<PersonagensBehaviour>().spawnando = true;
			return deadminerTemp;
		}
		return null;
	}

	public void SetResetLoja(bool temp)
	{
		resetLoja = temp;
	}

	public bool GetResetLoja()
	{
		return resetLoja;
	}

	/// <summary>
	/// Refreshes GPS over every scenario. It waits out any move, activates every scenario, then
	/// waits for the end of the frame and recomputes GPS. After that it deactivates all but the
	/// current scenario and saves unless loading.
	/// </summary>
	public IEnumerator RecarregaCenarios()
	{
		while (movendoCenario)
		{
			yield return 0;
		}
		// All scenarios are activated before AtualizaGPS, so that call runs while every scenario
		// is active.
		int i = 0;
		while (i < cenariosGB.Length)
		{
			cenariosGB[i].SetActive(true);
			i++;
		}
		yield return new WaitForEndOfFrame();
		globalsBehaviour.AtualizaGPS();
		// If a move starts partway through, deactivation stops and leaves the rest active for the
		// move to handle.
		int j = 0;
		while (j < cenariosGB.Length)
		{
			if (!movendoCenario)
			{
				if (j != GetCenarioAtual())
				{
					cenariosGB[j].SetActive(false);
				}
				j++;
				continue;
			}
			Debug.Log("Movendo cenario enquanto recarrega");
			break;
		}
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
	}

	public void SetLevelNewPlayer(int temp)
	{
		levelNewPlayer = temp;
	}

	/// <summary>
	/// Saves every sec seconds while not loading, until stopped. The extra yield adds one frame to
	/// each cycle.
	/// </summary>
	public IEnumerator SaveXSecs(int sec)
	{
		while (true)
		{
			yield return new WaitForSeconds(sec);
			if (!GameGlobals.globalScript.loading)
			{
				SaveLoad.saveLoadScript.Save();
			}
			yield return null;
		}
	}

	/// <summary>
	/// From INGAME or another shop, it closes the other screens and opens the upgrades shop. While
	/// the tutorial runs, the shop opens at the position of the current tutorial step.
	/// </summary>
	public void AbreLojaUpgrades()
	{
		if (gameStates == GameStates.INGAME || gameStates == GameStates.LOJA_PERSONAGENS || gameStates == GameStates.LOJA_SHOP)
		{
			DesativaLojaShop();
			DesativaLojaPersonagem();
			DesativaMenuPrincipal();
			uiController.AtivaSetas(false);
			gameStates = GameStates.LOJA_UPGRADES;
			if (!tutorial)
			{
				lojaUpgrades.AtivaLojaUpgrades();
			}
			else
			{
				int indexUP = TutorialManager.instance.indiceTutorial;
				lojaUpgrades.AtivaLojaUpgradesInPos(indexUP);
			}
		}
		else if (gameStates == GameStates.INGAME || gameStates == GameStates.LOJA_UPGRADES)
		{
			// Reached only from LOJA_UPGRADES, so the same call closes the upgrades shop when it
			// is open.
			DesativaLojaUpgrades();
		}
	}

	/// <summary>
	/// Closes the upgrades shop and always sets INGAME.
	/// </summary>
	public void DesativaLojaUpgrades()
	{
		uiController.AtivaSetas(true);
		gameStates = GameStates.INGAME;
		lojaUpgrades.DesativaLojaUpgrades();
	}

	public void AtivaCenarioIndice(int indice)
	{
		cenariosGB[indice].gameObject.SetActive(true);
	}

	public void ApagaDeadMiner()
	{
		// GetComponentsInChildren lists deadMiners' own Transform first and skips inactive
		// objects. The loop deactivates the first childCount entries of that list.
		Transform[] childGO = deadMiners.transform.GetComponentsInChildren<Transform>();
		int i = 0;
		while (i < deadMiners.transform.childCount)
		{
			childGO[i].gameObject.SetActive(false);
			i++;
		}
	}

	public void SetTempoPowerFever(int temp)
	{
		tempoPowerFever = temp;
	}

	public int GetTempoPowerFever()
	{
		return tempoPowerFever;
	}

	/// <summary>
	/// Auto-merge loop. While merges are possible it waits one second per pass, and after
	/// vantagemIma waits it rechecks and fuses one merge. When no merge is possible the count
	/// resets. It ends when ima or imaAtivo is cleared or a scenario move begins.
	/// </summary>
	public IEnumerator AtivaIma()
	{
		ima = true;
		int vezes = 0;
		int levelMerge = 0;
		// AtivaDesativaIma stops this with StopCoroutine by name, which only reaches coroutines
		// started by name.
		while (ima && imaAtivo && gameStates != GameStates.MOVENDO)
		{
			// Clearing ima here lets the current pass finish and ends the loop at the next check.
			if (vantagemIma <= 0)
			{
				ima = false;
			}
			bool mergesPossiveis = GameGlobals.globalScript.CheckMergeBoolIma(cenarioAtual);
			if (mergesPossiveis)
			{
				// With vantagemIma 20, roughly 20 seconds of waits pass before each automatic
				// merge.
				if (vezes < vantagemIma)
				{
					yield return new WaitForSeconds(1f);
					vezes++;
				}
				else if (vezes >= vantagemIma - 1)
				{
					if (GameGlobals.globalScript.CheckMergeBoolIma(cenarioAtual))
					{
						levelMerge = GameGlobals.globalScript.GetLevelMergeIma();
						GameGlobals.globalScript.FundirComIma(levelMerge);
					}
					vezes = 0;
				}
			}
			else
			{
				// A moment with no possible merge resets the wait, so the countdown starts over.
				vezes = 0;
			}
			yield return 0;
		}
	}

	public void IniciaTutorial()
	{
		TutorialManagerGOBJ.SetActive(true);
		tutorial = true;
	}

	/// <summary>
	/// Resumes a saved tutorial. It maps the saved step to the start of its group and passes one
	/// less to ConfirmaTuto. For example, a saved 13 maps to 11 and calls ConfirmaTuto(10), and a
	/// saved 24 maps to 25 and calls ConfirmaTuto(24).
	/// </summary>
	public IEnumerator IniciaTutorialSalvado(int novoIndice)
	{
		IniciaTutorial();
		yield return new WaitForEndOfFrame();
		// The wait above lets TutorialManager.instance come up after its object is activated.
		if (novoIndice == 0)
		{
			novoIndice = 0;
		}
		else if (novoIndice == 1 || novoIndice == 3 || novoIndice == 4)
		{
			novoIndice = 2;
		}
		else if (novoIndice == 5 || novoIndice == 6 || novoIndice == 8)
		{
			novoIndice = 7;
		}
		else if (novoIndice == 9 || novoIndice == 12 || novoIndice == 13 || novoIndice == 15)
		{
			novoIndice = 11;
		}
		else if (novoIndice == 20 || novoIndice == 21 || novoIndice == 22 || novoIndice == 23)
		{
			novoIndice = 19;
		}
		else if (novoIndice == 24)
		{
			novoIndice = 25;
		}
		else if (novoIndice == 28)
		{
			novoIndice = 29;
		}
		// From step 16 on, the delivery car count is started if it is not already running.
		if (novoIndice >= 16 && !EntregadorMiner.entregaController.contando)
		{
			EntregadorMiner.entregaController.ComecaCarroContagem();
		}
		// A saved 0 passes -1.
		novoIndice--;
		TutorialManager.instance.ConfirmaTuto(novoIndice);
	}

	public void DesativaTutorial()
	{
		tutorial = false;
		UIBehaviour.uiController.AtivaTodosBotoesTutorial();
	}

	/// <summary>
	/// Spawns a smoke effect at pos that destroys itself after 2.5 s. When duende is true the smoke
	/// is tinted green. Otherwise it is shifted 0.2 behind the facing shown by pos.localScale.x and
	/// 0.1 down.
	/// </summary>
	public void SoltaFumaca(Transform pos, bool duende)
	{
		GameObject fumacaTemp = Instantiate(fumacaPrefab);
		fumacaTemp.transform.SetParent(fumacaPai);
		fumacaTemp.transform.position = pos.position;
		Vector3 posDiferenca;
		posDiferenca = default(Vector3);
		if (duende)
		{
			Color32 color = new Color32(136, 219, 128, byte.MaxValue);
			fumacaTemp.GetComponent<SpriteRenderer>().color = color;
		}
		else
		{
			// A positive scale x moves the smoke left, and anything else moves it right.
			if (pos.localScale.x > 0f)
			{
				posDiferenca.x -= 0.2f;
			}
			else
			{
				posDiferenca.x += 0.2f;
			}
			posDiferenca.y -= 0.1f;
			fumacaTemp.transform.position += posDiferenca;
		}
		Destroy(fumacaTemp, 2.5f);
	}

	/// <summary>
	/// Yellow-tinted smoke 0.1 below pos, removed after 2.5 s.
	/// </summary>
	public void SoltaFumacaPepita(Vector3 pos)
	{
		GameObject fumacaTemp = Instantiate(fumacaPrefab);
		fumacaTemp.transform.SetParent(fumacaPai);
		fumacaTemp.transform.position = pos;
		Vector3 posDiferenca;
		posDiferenca = default(Vector3);
		Color32 color = new Color32(219, 219, 18, byte.MaxValue);
		fumacaTemp.GetComponent<SpriteRenderer>().color = color;
		posDiferenca.y -= 0.1f;
		fumacaTemp.transform.position += posDiferenca;
		Destroy(fumacaTemp, 2.5f);
	}

	/// <summary>
	/// Toggles the magnet without changing imaEstavaAtivado, so the scenario moves use this form.
	/// Turning it off stops AtivaIma and updates the UI. Turning it on is refused in scenario 4,
	/// and otherwise calls ConfereIma. Saves unless loading.
	/// </summary>
	public void AtivaDesativaIma()
	{
		if (imaAtivo)
		{
			imaAtivo = false;
			StopCoroutine("AtivaIma");
			UIBehaviour.uiController.AtivaImaUI(true, false);
		}
		else if (!imaAtivo && cenarioAtual != 4)
		{
			imaAtivo = true;
			GameGlobals.globalScript.ConfereIma();
		}
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
	}

	/// <summary>
	/// Same toggle as the other overload, but also records the result in imaEstavaAtivado. This is
	/// what lets scenario moves restore the player's choice.
	/// </summary>
	public void AtivaDesativaIma(bool user)
	{
		if (imaAtivo)
		{
			imaAtivo = false;
			StopCoroutine("AtivaIma");
			UIBehaviour.uiController.AtivaImaUI(true, false);
			imaEstavaAtivado = false;
		}
		else if (!imaAtivo && cenarioAtual != 4)
		{
			imaAtivo = true;
			GameGlobals.globalScript.ConfereIma();
			imaEstavaAtivado = true;
		}
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
	}

	/// <summary>
	/// Respawns the saved god from godsPrefab[indiceGodAtual] in the scenario 4 pool at levelTemp,
	/// recording its index if the list lacks it, then saves unless loading.
	/// </summary>
	public void SpawnaGod(int levelTemp)
	{
		temGod = true;
		GameObject godTemp = Instantiate(godsPrefab[indiceGodAtual]);
		if (!CheckIfIndiceGodJaExistiu(indiceGodAtual))
		{
			MenuBehaviour.menuScript.AddGodEmLista(indiceGodAtual);
		}
		// Gods always live in pool 4.
		Transform tSupremo = GameGlobals.globalScript.GetPoolIndice(4).transform;
		godTemp.transform.SetParent(tSupremo);
		// Each prefab index has its own fixed local offset; other indices keep the prefab's
		// position.
		if (indiceGodAtual == 0)
		{
			godTemp.transform.localPosition = new Vector3(0.06f, 0.66f, 0f);
		}
		else if (indiceGodAtual == 1)
		{
			godTemp.transform.localPosition = new Vector3(0f, 0.26f, 0f);
		}
		else if (indiceGodAtual == 2)
		{
			godTemp.transform.localPosition = new Vector3(0.26f, 0.75f, 0f);
		}
		else if (indiceGodAtual == 3)
		{
			godTemp.transform.localPosition = new Vector3(-0.04f, 0.2f, 0f);
		}
		else if (indiceGodAtual == 4)
		{
			godTemp.transform.localPosition = new Vector3(0f, 0.66f, 0f);
		}
		// The level is set before CarregaLevelNewPlayer runs on the god.
		levelGod = levelTemp;
		godTemp.GetComponent<GodsBehaviour>().levelAtual = levelTemp;
		godTemp.GetComponent<GodsBehaviour>().CarregaLevelNewPlayer();
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
	}

	/// <summary>
	/// Creates a newly discovered god. It picks an index, records it, places the god in pool 4 with
	/// level 0 plus one AddLevel, then saves, grants achievement 3 and reports to analytics when
	/// available.
	/// </summary>
	public void SpawnaGod()
	{
		SoundsBehaviour.instance.PlaySomNovoGodDescoberto();
		temGod = true;
		int indiceGod = 0;
		// After one to four universe recreations, it draws up to 10000 random indices looking for
		// one not yet known. If none is found, the last draw is used. From five recreations on,
		// any index can come.
		if (SaveLoad.saveLoadScript.LoadVezesUniversoRecriado() > 0)
		{
			if (SaveLoad.saveLoadScript.LoadVezesUniversoRecriado() < 5)
			{
				// A new index is added to the list inside the loop, so the later check finds it
				// and does not add it twice.
				int i = 0;
				while (i < 10000)
				{
					indiceGod = UnityEngine.Random.Range(0, godsPrefab.Length);
					if (CheckIfIndiceGodJaExistiu(indiceGod))
					{
						i++;
						continue;
					}
					MenuBehaviour.menuScript.AddGodEmLista(indiceGod);
					break;
				}
			}
			else
			{
				indiceGod = UnityEngine.Random.Range(0, godsPrefab.Length);
			}
		}
		else
		{
			// Before any recreation the integer Range excludes its upper bound, so the last prefab
			// cannot be chosen. With five prefabs the result is 0 to 3.
			indiceGod = UnityEngine.Random.Range(0, godsPrefab.Length - 1);
		}
		// Covers the draws made outside the search loop.
		if (!CheckIfIndiceGodJaExistiu(indiceGod))
		{
			MenuBehaviour.menuScript.AddGodEmLista(indiceGod);
		}
		indiceGodAtual = indiceGod;
		Transform tSupremo = GameGlobals.globalScript.GetPoolIndice(4).transform;
		GameObject godTemp = Instantiate(godsPrefab[indiceGod]);
		godTemp.transform.SetParent(tSupremo);
		GameGlobals.globalScript.AtualizaGPS();
		if (indiceGod == 0)
		{
			godTemp.transform.localPosition = new Vector3(0.06f, 0.66f, 0f);
		}
		else if (indiceGod == 1)
		{
			godTemp.transform.localPosition = new Vector3(0f, 0.26f, 0f);
		}
		else if (indiceGod == 2)
		{
			godTemp.transform.localPosition = new Vector3(0f, 0.66f, 0f);
		}
		else if (indiceGod == 3)
		{
			godTemp.transform.localPosition = new Vector3(-0.04f, 0.2f, 0f);
		}
		else if (indiceGodAtual == 4)
		{
			godTemp.transform.localPosition = new Vector3(0f, 0.66f, 0f);
		}
		// Starting from 0 and calling AddLevel once makes the god's first level go through
		// AddLevel.
		godTemp.GetComponent<GodsBehaviour>().levelAtual = 0;
		godTemp.GetComponent<GodsBehaviour>().AddLevel();
		if (!GameGlobals.globalScript.loading)
		{
			SaveLoad.saveLoadScript.Save();
		}
		AchievementsManager.instance.AddConquistaFeita(3, 3f);
		if (UnityAnalytics.instance != null)
		{
			UnityAnalytics.instance.AddEventoDescobriuSupremo(godTemp.GetComponent<GodsBehaviour>().GetNome());
		}
	}

	/// <summary>
	/// Linear search of the menu's list of gods already discovered.
	/// </summary>
	public bool CheckIfIndiceGodJaExistiu(int indice)
	{
		List<int> listaGodsTemp = MenuBehaviour.menuScript._statusGodsAnteriores;
		int i = 0;
		while (i < listaGodsTemp.Count)
		{
			if (indice == listaGodsTemp[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	public bool CheckIfPlayerInTransition()
	{
		if (transicao.transform.childCount > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the levels of the miners currently under transicao, in child order, or null when
	/// there are none.
	/// </summary>
	public int[] GetPlayersInTransition()
	{
		if (CheckIfPlayerInTransition())
		{
			GameObject[] players = new GameObject[transicao.transform.childCount];
			int[] listaLevels = new int[players.Length];
			int i = 0;
			while (i < players.Length)
			{
				players[i] = transicao.transform.GetChild(i).gameObject;
				PersonagensBehaviour _player = players[i].GetComponent<PersonagensBehaviour>();
				listaLevels[i] = _player.level;
				i++;
			}
			return listaLevels;
		}
		return null;
	}

	/// <summary>
	/// Re-delivers each level through EntregaMiner, which expects a zero-based index, so level 3 is
	/// passed as 2.
	/// </summary>
	public void SpawnaPlayersInTransitions(int[] players)
	{
		int i = 0;
		while (i < players.Length)
		{
			EntregaMiner(players[i] - 1);
			i++;
		}
	}

	public void GetPosRandomQuadrante(int indiceQuadrante)
	{
	}

	public void OrganizaMiners()
	{
	}

	public void LancaPepitaAnimCo(GameObject pepita, int level)
	{
		StartCoroutine(LancaPepitaAnim(pepita, level));
	}

	/// <summary>
	/// Returns 0.12 for every level except 2, which gets 0.36.
	/// </summary>
	public float RetornaAlturaPepita(int level)
	{
		float alturaTemp = 0.12f;
		if (level == 2)
		{
			alturaTemp *= 3f;
		}
		return alturaTemp;
	}

	/// <summary>
	/// Throws a nugget. It rises toward a point 0.12 above its start while growing, drifting
	/// sideways and spinning. It then falls to 0.1 below the start while shrinking. Both phases
	/// share a 5 s limit, and the nugget is deactivated at the end.
	/// </summary>
	public IEnumerator LancaPepitaAnim(GameObject pepita, int level)
	{
		Vector3 destino1 = pepita.transform.position;
		Vector3 tempX = Vector3.zero;
		float offset = 0f;
		float offsetEscala = 0f;
		float contador = 0f;
		bool positivo = false;
		float altura = 0.12f;
		float velocidade = 1.3f;
		// The direction of the drift and the direction of the ±200 degrees-per-second spin are
		// each chosen by a coin flip.
		int random = UnityEngine.Random.Range(0, 2);
		if (random == 0)
		{
			positivo = false;
		}
		else
		{
			positivo = true;
		}
		pepita.transform.localScale = new Vector3(0.18f, 0.18f);
		Vector3 escalaTemp = pepita.transform.localScale;
		destino1.y += altura;
		float vezesRotacao = 200f;
		int randomRotacao = UnityEngine.Random.Range(0, 2);
		if (randomRotacao == 0)
		{
			vezesRotacao *= -1f;
		}
		// The rise grows the scale each frame by a step that itself increases by 0.045 per second.
		while (pepita.transform.position.y < destino1.y - 0.01f)
		{
			contador += Time.deltaTime;
			offset += Time.deltaTime * velocidade;
			offsetEscala += Time.deltaTime * 0.045f;
			if (contador >= 5f)
			{
				break;
			}
			if (positivo)
			{
				tempX.x += offset / 20f;
			}
			else
			{
				tempX.x -= offset / 20f;
			}
			escalaTemp.x += offsetEscala;
			escalaTemp.y += offsetEscala;
			pepita.transform.localScale = escalaTemp;
			Vector3 rotacao = new Vector3(0f, 0f, vezesRotacao * Time.deltaTime);
			pepita.transform.eulerAngles += rotacao;
			// offset rises by 1.3 per second, and Lerp clamps t at 1. Once offset reaches 1 (after
			// about 0.77 s), the nugget snaps to the target plus the drift.
			pepita.transform.position = Vector3.Lerp(pepita.transform.position, destino1, offset);
			pepita.transform.position += tempX;
			yield return 0;
		}
		// Subtracting 0.12 + 0.1 from the peak sets the landing 0.1 below the start.
		destino1.y -= altura + 0.1f;
		while (pepita.transform.position.y > destino1.y + 0.01f)
		{
			contador += Time.deltaTime;
			offset += Time.deltaTime * velocidade;
			offsetEscala += Time.deltaTime * 0.45f;
			if (contador >= 5f)
			{
				break;
			}
			if (positivo)
			{
				tempX.x += offset / 40f;
			}
			else
			{
				tempX.x -= offset / 40f;
			}
			escalaTemp.x -= offsetEscala;
			escalaTemp.y -= offsetEscala;
			Vector3 rotacao = new Vector3(0f, 0f, vezesRotacao * Time.deltaTime);
			pepita.transform.localScale = escalaTemp;
			pepita.transform.eulerAngles += rotacao;
			pepita.transform.position = Vector3.Lerp(pepita.transform.position, destino1, offset);
			pepita.transform.position += tempX;
			yield return 0;
		}
		// The nugget is deactivated rather than destroyed.
		pepita.SetActive(false);
	}

	public void DesativaTodasPepitas()
	{
		int i = 0;
		while (i < pepitaPool.childCount)
		{
			if (pepitaPool.GetChild(i).gameObject.activeSelf)
			{
				pepitaPool.GetChild(i).gameObject.SetActive(false);
			}
			i++;
		}
	}

	public IEnumerator AtivaObjetoAposFrame(GameObject objeto)
	{
		yield return new WaitForEndOfFrame();
		objeto.SetActive(true);
	}

	/// <summary>
	/// Opens a read stream to a fixed web address and reports true if that succeeds, or false on
	/// any exception. The call is synchronous, so the calling thread waits for the request.
	/// </summary>
	public static bool HasConnection()
	{
		try
		{
			using (new WebClient())
			{
				using (new WebClient().OpenRead("http://www.google.com"))
				{
					return true;
				}
			}
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Stores in the menu whether the device language is Portuguese, one frame after being started.
	/// </summary>
	public IEnumerator GuardaIdiomaPrimeiraVez()
	{
		yield return new WaitForEndOfFrame();
		string idiomaTemp = Application.systemLanguage.ToString();
		if (idiomaTemp == "Portuguese")
		{
			MenuBehaviour.menuScript.idiomaPort = true;
		}
		else
		{
			MenuBehaviour.menuScript.idiomaPort = false;
		}
	}

	/// <summary>
	/// Jumps straight to scenario 0, but only when not already there, in INGAME, not moving and
	/// with no popup open.
	/// </summary>
	public void LevarParaTopo()
	{
		if (GetCenarioAtual() != 0 && gameStates == GameStates.INGAME && !GetMovendoCenario() && !POPUPManager.instance.PopUpAtivo)
		{
			SoundsBehaviour.instance.PlaySomClickIcon();
			// As in MudaCenario, MOVENDO blocks other scene moves and the INGAME input until
			// TrocaCenarioAteTopo puts the state back.
			gameStates = GameStates.MOVENDO;
			StartCoroutine(TrocaCenarioAteTopo());
		}
	}

	/// <summary>
	/// Slides back to scenario 0 from any depth. The slide takes at most tempoMovimentacaoCenario,
	/// however far it goes. Leaving 4 turns off the god UI. After landing it deactivates every
	/// other scenario, restores the magnet if the player had it on, and refreshes GPS.
	/// </summary>
	public IEnumerator TrocaCenarioAteTopo()
	{
		// The starting index is saved before cenarioAtual is reset, because it decides which
		// scenarios must be visible during the slide.
		int diferenca = GetCenarioAtual();
		movendoCenario = true;
		startTime = Time.time;
		globalsBehaviour.AtivaAnimacaoMinerarListaPool(cenarioAtual);
		if (cenarioAtual == 4)
		{
			UIBehaviour.uiController.AtivaBolasPai(false);
			UIBehaviour.uiController.DesativaLevelsGod();
			UIBehaviour.uiController.AtivaRecriarUniverso(false);
			SoundsBehaviour.instance.MutaSomBGSupremo();
		}
		cenarioAtual = 0;
		SoundsBehaviour.instance.PlaySomCenarioDown();
		uiController.AtivaSetas(true);
		float novoY = cenariosEspaco * (float)cenarioAtual;
		Vector3 tempVecDestino = new Vector3(0f, novoY, 1f);
		// Scenarios 0 up to the one being left are activated so the whole path is visible; the
		// current one is already active.
		int k = 0;
		while (k < cenariosGB.Length)
		{
			if (k < diferenca)
			{
				cenariosGB[k].SetActive(true);
			}
			k++;
		}
		if (cenarioAtual == DuendeBehaviour.duendeController.GetDuendePool() && DuendeBehaviour.duendeController.GetDuendeAtivo())
		{
			duendePlayer.SetActive(true);
			DuendeBehaviour.duendeController.StartCoroutine("ContagemRiso", 4);
		}
		DesativaTodasPepitas();
		bool tempEntra = false;
		while (Vector2.Distance(cenariosTransform.localPosition, tempVecDestino) > 3f)
		{
			if (Vector2.Distance(cenariosTransform.localPosition, tempVecDestino) < 500f && !tempEntra)
			{
				tempEntra = true;
				globalsBehaviour.AtivaAnimacaoMinerarListaPool(cenarioAtual);
			}
			float t = (Time.time - startTime) / tempoMovimentacaoCenario;
			cenariosTransform.localPosition = new Vector3(0f, Mathf.SmoothStep(cenariosTransform.localPosition.y, novoY, t), 1f);
			yield return null;
		}
		cenariosTransform.localPosition = tempVecDestino;
		if (cenarioAtual != DuendeBehaviour.duendeController.GetDuendePool())
		{
			duendePlayer.SetActive(false);
		}
		yield return new WaitForSeconds(0.2f);
		movendoCenario = false;
		minersPoolAtual = globalsBehaviour.GetPoolIndice(cenarioAtual).transform;
		gameStates = GameStates.INGAME;
		// Only scenario 0 stays active afterwards.
		DesativaTodosCenarios();
		// Outside scenario 4, forcing imaAtivo false and toggling it turns the magnet back on when
		// the player had it on.
		if (ima && imaEstavaAtivado)
		{
			imaAtivo = false;
			AtivaDesativaIma();
		}
		globalsBehaviour.AtualizaGPS();
	}

	public void DesativaTodosCenarios()
	{
		int i = 0;
		while (i < cenariosGB.Length)
		{
			if (i != GetCenarioAtual())
			{
				cenariosGB[i].SetActive(false);
			}
			i++;
		}
	}

	/// <summary>
	/// level is one-based, so level 1 reads index 0. The _MASC array is used only when sexoMasc is
	/// set and its entry is not Vector3.zero; otherwise the shared array is used.
	/// </summary>
	public Vector3 GetVectorPepitaPlayer(int level)
	{
		if (GameGlobals.globalScript.sexoMasc)
		{
			if (listaPosPepitasPlayers_MASC[level - 1] != Vector3.zero)
			{
				return listaPosPepitasPlayers_MASC[level - 1];
			}
			return listaPosPepitasPlayers[level - 1];
		}
		return listaPosPepitasPlayers[level - 1];
	}
}
