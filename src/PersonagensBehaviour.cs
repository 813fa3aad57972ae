//NOTAS DO CÓDIGO: MOVIMENTA O PERSONAGEM INSTANCIADO.
//CAPACIDADE DE ANDAR PARA DIREITA, E ESQUERDA, ALÉM DE ANIMAÇÕES DE DIRECÕES ESPECÍFICAS.
//MINEIROS POSSUEM AS SEGUINTES CARACTERISTICAS: LEVEL, GPS, FUNDIR, TEMPOMINERACAO,
//IMAGEM, TAG, COMPONENTES PARA FUNCIONAMENTO (ANIMATOR...)
//

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one miner: it loads its level's stats, sprite, animator and sound from the XML character
/// list, alternates between mining for a timed spell and walking to a random point, and merges with
/// a same-level miner it is dropped onto. Update runs the walk (VoltarDentroCampo) while
/// boolAnimacaoVoltar is set and the mining timer (AI) while inicioCont is set. AnimarAndando,
/// AnimarMinerando and AndandoReset flip these flags and reset contador, so the two loops hand
/// control back and forth. A merge retires the partner under DeadMiner at level 1 and raises this
/// miner one level, or at level 24 feeds the god. Background coroutines keep the miner under its
/// scene's pool and set its sprite sort order from its height.
/// </summary>
public class PersonagensBehaviour : MonoBehaviour {
	//CONSTANTES
	private const float raio = 0.3f;


	//VARIAVEIS
	[HideInInspector] public float GPS;
	/// <summary>
	/// 1-based level; Inicializar reads listaPersonagens at level - 1.
	/// </summary>
	[HideInInspector] public int level;
	string caminho_Sprite;
	string caminho_Animator;
	string caminho_Audio;
	[HideInInspector] public bool tocaAudio = false;
	AudioClip audioClip;
	AudioSource audioSource;
	[HideInInspector] public int levelInicial;
	SpriteRenderer spritePerso;
	GameStates gameStates;
	bool colidindoMinerador = false;
	GameObject mineradorColidido;
	Transform myTransform;
	PersonagensContainer pc;
	PersonagensBehaviour batidaScript;
	GameGlobals globalController;
	GameController gameController;
	ScreenClass tela_Pos;
	Vector3 vetorVolta = new Vector3();
	Animator anim_Controller;
	[HideInInspector] public float velocidadeVolta;
	bool boolAnimacaoVoltar = false;
	/// <summary>
	/// Under a MineirosPool parent, Inicializar clears spawnando on its first call and spawnando1
	/// on its second. Only calls after those two register the miner in the menu list and save.
	/// </summary>
	[HideInInspector] public bool spawnando = true;
	[HideInInspector] public bool spawnando1 = true;
	bool fundir = false;
	[HideInInspector] public bool inicioCont = false;
	/// <summary>
	/// Seconds counted by AI toward tempoMineracao; it is reset to zero whenever mining or walking
	/// starts.
	/// </summary>
	float contador;
	float tempoAnimacao = 0.35f;
	[HideInInspector] public float tempoMineracao;
	/// <summary>
	/// While false, AI draws a fresh tempoMineracao; ResetMineracao sets it true to keep the
	/// current one.
	/// </summary>
	bool novoTempoMineracao = false;
	[HideInInspector] public bool deveFundir = false;
	Vector3 posInicial;
	Collider2D[] colisoresMineiros;
	float volume_Inicial = 0.2f;
	float volume_Tap = 0.7f;
	bool tocando;
	/// <summary>
	/// OverlapCircle flips its sign so the search point sits behind the way the miner faces.
	/// </summary>
	float offsetDistanciaFloat = 0.15f;
	public float velocidadeAnimAtual = 1f;
	int meuCenario;
	[HideInInspector] public Transform DeadMiner;
	/// <summary>
	/// Lets Update apply animation speed 1 only once after the power bar stops, instead of every
	/// frame.
	/// </summary>
	[HideInInspector] public bool mudancaPowerfever = false;
	[HideInInspector] public int indiceSom = 0;
	/// <summary>
	/// While true, VerificaDistanciaCenario leaves the miner's parent and position alone.
	/// </summary>
	[HideInInspector] public bool movendoAnimado = false;

	public void Awake()
	{
		globalController = FindObjectOfType(typeof(GameGlobals)) as GameGlobals;
		anim_Controller = gameObject.GetComponent<Animator>();
		gameController = FindObjectOfType<GameController>();
		tela_Pos = gameController.GetComponent<ScreenClass>();

		// Loaded here so pc exists before Start; Inicializar loads the list again on every call.
		pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
		spritePerso = GetComponent<SpriteRenderer>();
		audioSource = GetComponent<AudioSource>();
		myTransform = transform;
		boolAnimacaoVoltar = false;
		inicioCont = false;
		deveFundir = false;
		DeadMiner = gameController.deadMiners;
	}

	public void Start()
	{
		Inicializar(levelInicial);
		tocando = false;
		VoltarVolumeInicial();
		AnimarMinerando(true);
		StartCoroutine(SetOrderLayer());
	}

	public void Inicializar(int level)
	{
		SetLevelInicial(level);
		pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
		this.level = level;
		if (level > gameController.GetLevelNewPlayer())
		{
			gameController.SetResetLoja(true);
			gameController.NewPlayerController(level);
		}

		level -= 1; //CORRIGE INDICE PARA O VETOR DE PERSONAGENS.

		GPS = pc.listaPersonagens[level].GPS;
		caminho_Sprite = pc.listaPersonagens[level].caminho_Sprite;
		caminho_Animator = pc.listaPersonagens[level].caminho_Animator;
		caminho_Audio = pc.listaPersonagens[level].caminho_Audio;
		name = pc.listaPersonagens[level].nome;
		spritePerso.sprite = gameController.GetSpriteLoader(caminho_Sprite);
		anim_Controller.runtimeAnimatorController = gameController.GetAnimatorLoader(caminho_Animator);

		AudioClip _load;
		_load = gameController.GetAudioLoader(caminho_Audio);
		audioSource.clip = _load;
		SetOrderLayer(0);
		// From the third call under a MineirosPool parent onward, the 0-based index goes to the
		// menu list, indices are refreshed, and state is saved unless GameGlobals is loading.
		if(myTransform.parent.gameObject.CompareTag("MineirosPool")){
			if (!spawnando) {
				if (!spawnando1) {
					MenuBehaviour.menuScript.AddMinerListaIndice(level);
					if (GameGlobals.globalScript != null) {
						GameGlobals.globalScript.AtualizaIndicesAll();
					}
					if (GameGlobals.globalScript != null && !GameGlobals.globalScript.loading) {
						SaveLoad.saveLoadScript.StatusSave();
					}
				} else {
					spawnando1 = false;
				}
			} else {
				spawnando = false;
			}
		}
		AnimarMinerando(true);
	}

	void Update()
	{
		if (boolAnimacaoVoltar)
		{
			VoltarDentroCampo(deveFundir,velocidadeVolta);
		}
		if (inicioCont)
		{
			AI();
		}

		// A moving power bar runs the mining animation at 2.5x; once it stops, the
		// mudancaPowerfever flag applies speed 1 a single time.
		if (GameController.controllerScript.GetMovendoPowerBar() && anim_Controller.GetBool("Minerar"))
		{
			MultiplicarAnimacao(2.5f);
		}
		else if (!mudancaPowerfever)
		{
			mudancaPowerfever = true;
			MultiplicarAnimacao(1f);
		}
	}

	public void Fundir(GameObject outroMineiro)
	{
		int _cenario_Atual = gameController.GetCenarioAtual();
		// The allowed scene is looked up for level + 1, the level the merge will produce; two
		// level-3 miners check where a level-4 miner belongs.
		int _cenario_Permitido = UIBehaviour.uiController.GetCenarioPermitido(false,level + 1);
		bool proximoCenario = false;
		// A merge outside the allowed scene is still accepted when that scene's pool has fewer
		// players than the per-pool limit.
		if(_cenario_Atual != _cenario_Permitido && GameGlobals.globalScript.GetPlayersInPool(_cenario_Permitido) < GameGlobals.globalScript.GetNumeroPlayerPorPool()){
			proximoCenario = true;
		}

		if (_cenario_Atual == _cenario_Permitido || proximoCenario) {
			GameGlobals.globalScript.AddMerges(1);
			SoundsBehaviour.instance.PlaySomMerge();
			GameController.controllerScript.SoltaFumaca(myTransform, false);
			posInicial = myTransform.position;
			// The partner is retired: it is moved under DeadMiner, deactivated and reset to level
			// 1.
			outroMineiro.transform.SetParent(DeadMiner);
			outroMineiro.SetActive(false);

			PersonagensBehaviour _outroPerso = outroMineiro.GetComponent<PersonagensBehaviour>();
			_outroPerso.SetOrderLayer(0);
			_outroPerso.Inicializar(1);
			// Levels below 24 rise by one; at 24 the else branch feeds the god instead.
			if (level < 24)
			{
				level += 1;
				// At or past the allowed scene, this miner takes the new level in place. Behind
				// it, EntregaMinerAnimado delivers the miner to the allowed scene.
				if (_cenario_Atual >= _cenario_Permitido) {
					if (!AchievementsManager.instance.GetConquistaFeita(1) && !GameController.controllerScript.tutorial) {
						AchievementsManager.instance.AddConquistaFeita(1);
					}
					if (!GameController.controllerScript.tutorial) {
						Inicializar(level);
					} else {
						if (level == 2 && !AchievementsManager.instance.GetConquistaFeita(1)) {
							StartCoroutine(AguardaINGAMEparaConquista(1));
							AchievementsManager.instance.AddConquistaFeita(1, false);
						}
						// In tutorial steps 6 to 9 the tutorial takes the miner and its new level,
						// and Inicializar is not called here.
						if (TutorialManager.instance.indiceTutorial >= 6 && TutorialManager.instance.indiceTutorial <= 9) {
							TutorialManager.instance.player = gameObject;
							TutorialManager.instance.indicePlayer = level;
							TutorialManager.instance.ConfirmaTuto(8);
						}else{
							Inicializar(level);
						}
					}
				} 
				else if(_cenario_Atual < _cenario_Permitido)
				{
					StartCoroutine(gameController.EntregaMinerAnimado(level,gameObject,_cenario_Permitido));
				}
				gameController.AddNumeroMergesFeitos(1);
				globalController.AtualizaGPS();
			}
			else
			{
				// An existing god gains a level, otherwise one is spawned. This miner is then
				// retired to DeadMiner at level 1 as well.
				if (GameController.controllerScript.temGod) {
					SoundsBehaviour.instance.PlaySomGodMinerFundir();
					GodsBehaviour.godScript.AddLevel();
				} else {
					GameController.controllerScript.SpawnaGod();
				}
				myTransform.SetParent(DeadMiner);
				Inicializar(1);
				gameObject.SetActive(false);
				globalController.AtualizaGPS();
			}
		}else{
			// With no room, only the popup shows and neither miner changes.
			POPUPManager.instance.AtivarPopUpSemEspaco();
		}
	}

	void OnEnable()
	{
		StartCoroutine(VerificaDistanciaCenario());
		StartCoroutine(SetOrderLayer());
	}

	void OnDisable()
	{
	}

	public bool RetornaPos_Fundo()
	{
		// Off-screen, the miner gets a return target from ScreenClass and a walk-back that merges
		// on arrival, and it takes its first step. Returning false tells MineirosCollider to wait.
		if (!tela_Pos.CheckDentro(myTransform.position))
		{
			vetorVolta = tela_Pos.GetVetorVolta();
			boolAnimacaoVoltar = true;
			deveFundir = true;
			VoltarDentroCampo(deveFundir,velocidadeVolta);
			return false;
		}
		else
		{
			// On-screen, the miner stays put and reports true so the merge check runs now.
			vetorVolta = myTransform.position;
			boolAnimacaoVoltar = false;
			return true;
		}
	}

	public void OverlapCircle(float raioTemp)
	{
		// Facing right (scale.x > 0), the centre moves to x - 0.15; facing left, it moves to x +
		// 0.15.
		if (myTransform.localScale.x > 0f)
		{
			if (offsetDistanciaFloat > 0f)
			{
				offsetDistanciaFloat = -offsetDistanciaFloat;
			}
		}
		else
		{
			if (offsetDistanciaFloat < 0f)
			{
				offsetDistanciaFloat = -offsetDistanciaFloat;
			}
		}

		Vector3 _offsetDistancia = new Vector3(myTransform.position.x + offsetDistanciaFloat,myTransform.position.y,myTransform.position.z);
		colisoresMineiros = Physics2D.OverlapCircleAll(_offsetDistancia,raioTemp);
	}

	public void MineirosCollider(bool chegou)
	{
		// chegou is true on arrival and skips the screen check; otherwise an off-screen miner
		// walks back first and merges when it arrives.
		if (chegou || RetornaPos_Fundo())
		{
			chegou = false;
			OverlapCircle(raio);

			// Only the first active Personagem other than this one with an equal level merges, and
			// break stops after that single merge. Other levels are passed over, and an empty
			// result means no merge.
			for (int i = 0; i < colisoresMineiros.Length; i++)
			{
				if (colisoresMineiros[i] != null)
				{					
					if (colisoresMineiros[i].gameObject.activeSelf)
					{
						if (colisoresMineiros[i].gameObject.CompareTag("Personagem"))
						{
							if (colisoresMineiros[i].gameObject != gameObject)
							{
								colidindoMinerador = true;
								batidaScript = colisoresMineiros[i].gameObject.GetComponent<PersonagensBehaviour>();
								if (batidaScript.GetLevel() == level)
								{
									Fundir(colisoresMineiros[i].gameObject);
									break;
								}
							}

						}
					}
				}
			}
			// Cleared after every scan; the trigger callbacks set it again while contacts last.
			colidindoMinerador = false;
		}
	}

	public void VoltarDentroCampo(bool fundir, float velocidadeVolta)
	{
		int _cenario_Atual = gameController.GetCenarioAtual();
		// The miner walks only while the camera is on the allowed scene for its level; elsewhere
		// it stands and mines.
		int _cenario_Permitido = UIBehaviour.uiController.GetCenarioPermitido(false,level);
		if (_cenario_Atual == _cenario_Permitido) {
			GameStates estados = gameController.GetGameState();
			// && binds tighter than ||, so the scene-move check applies only to the INGAME state;
			// the shop, popup and menu states walk even while the scene moves.
			if (!gameController.GetMovendoCenario() && estados == GameStates.INGAME || estados == GameStates.LOJA_PERSONAGENS || estados == GameStates.POPUPS || estados == GameStates.LOJA_UPGRADES || estados == GameStates.MENU) {
				AnimarAndando(true);
				// Speed comes from the field, and each frame moves speed x deltaTime; speed 2 at
				// 60 fps moves about 0.033 units.
				float _velocidadeVolta = this.velocidadeVolta * Time.deltaTime;
				myTransform.position = Vector3.MoveTowards(myTransform.position, vetorVolta,_velocidadeVolta);

				Vector3 fromPos = myTransform.position;
				Vector3 toPos = vetorVolta;

				if (myTransform.position.x < 0f)
				{
					fromPos.x = -fromPos.x;
					toPos.x = -toPos.x;
				}
				if (myTransform.position.y < 0f)
				{
					fromPos.y = -fromPos.y;
					toPos.y = -toPos.y;
				}

				// Closer than 0.1 units counts as arrival: the merge check runs if asked, the walk
				// flags clear, and mining restarts with this spot as posInicial.
				if (Vector3.Distance(myTransform.position, vetorVolta) < 0.1f)
				{
					if (fundir)
					{
						MineirosCollider(true);
					}
					if (velocidadeVolta > 3f)
					{
						velocidadeVolta = 6f;
					}
					deveFundir = false;
					boolAnimacaoVoltar = false;
					AnimarAndando(false);
					contador = 0f;
					inicioCont = true;
					AnimarMinerando(true);
					posInicial = myTransform.position;
				}
				else
				{
					boolAnimacaoVoltar = true;
					AnimarAndando(true);
				}
			}
		} else {
			AnimarAndando(false);
			AnimarMinerando(true);
		}
	}

	public void SetOrderLayer(int temp)
	{
		spritePerso.sortingOrder = temp;
	}

	public int GetOrderLayer()
	{
		return spritePerso.sortingOrder;
	}

	/// <summary>
	/// Contacts with other Personagem objects set colidindoMinerador, which
	/// GetBoolColidindoMinerador exposes; MineirosCollider also writes it.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D batida)
	{
		if (batida.gameObject.CompareTag("Personagem"))
		{
			colidindoMinerador = true;
		}
	}

	public void OnTriggerExit2D(Collider2D batida)
	{
		if (batida.gameObject.CompareTag("Personagem"))
		{
			colidindoMinerador = false;
		}
	}

	//não altera vetor
	public void JustFlip()
	{
		Vector3 frente = myTransform.localScale;
		if (frente.x > 0f)
		{
			frente.x = -1f;
		}
		else
		{
			frente.x = 1f;
		}
		myTransform.localScale = frente;
	}

	public void Flip(bool direita)
	{
		Vector3 frente = myTransform.localScale;
		if (direita)
		{
			frente.x = 1f;
		}
		else
		{
			frente.x = -1f;
		}
		myTransform.localScale = frente;
	}

	public string GetName()
	{
		return name;
	}

	public int GetLevel()
	{
		return level;
	}

	public bool GetBoolColidindoMinerador()
	{
		return colidindoMinerador;
	}

	public float GetGPS()
	{
		return GPS;
	}

	public void AnimarAndando(bool temp)
	{
		anim_Controller.SetBool("Andar",temp);
		// Starting a walk restarts contador and keeps inicioCont set, so AI counts during the
		// walk. A walk that outlasts tempoMineracao is sent to a new random point.
		if (temp)
		{
			if (tocando)
			{
				tocando = false;
			}
			inicioCont = true;
			contador = 0f;
		}
	}

	public void ApenasMineracao(bool temp)
	{
		Debug.Log("Mineracao Quantas?");
		anim_Controller.SetBool("Minerar",temp);
	}

	public void AnimarMinerando(bool temp)
	{
		// The animator bool is written only while the animator is active and enabled; the timer
		// reset below runs either way.
		if(anim_Controller.isActiveAndEnabled)
		anim_Controller.SetBool("Minerar", temp);
		if (temp)
		{
			inicioCont = true;
			contador = 0f;
			if (!tocando)
			{
				tocando = true;
			}
		}
	}

	public void ResetMineracao() 
	{
		contador = 0f;
		inicioCont = true;	//LADO MINERADOR
		// Keeps the current tempoMineracao instead of drawing a new one on the next AI frame.
		novoTempoMineracao = true;
		boolAnimacaoVoltar = false;
		AnimarAndando(false);
		AnimarMinerando(true);
    }

	/// <summary>
	/// Mines for tempoMineracao seconds, then walks to a random point at speed 2; in the tutorial
	/// the huge time keeps it mining, and a new time is drawn once the tutorial ends.
	/// </summary>
	void AI()
	{
		if(!GameController.controllerScript.tutorial){
			if (!novoTempoMineracao) {
				tempoMineracao = gameController.GetTempoMineracao();
				novoTempoMineracao = true;
			}
		}else{
			tempoMineracao = 10000000f;
			novoTempoMineracao = false;
		}

		if (contador <= tempoMineracao)
		{
			// After the first 0.35 s of mining, the animation speed is set back to 1 on each
			// frame.
			if (contador >= tempoAnimacao)
			{
				MultiplicarAnimacao(1f);
			}			
			contador = contador + Time.deltaTime;
			inicioCont = true;
		}
		else
		{
			AndandoReset(ScreenClass.screen.GetVetorRandom(), 2f);
		}
	}
	public void AndandoReset(Vector3 temp, float velocidade)
	{
		contador = 0f;
		inicioCont = false;	//LADO MINERADOR
		novoTempoMineracao = false;
		boolAnimacaoVoltar = true;
		velocidadeVolta = velocidade;
		vetorVolta = temp;
		MultiplicarAnimacao(1f);
		AnimarMinerando(false);
		AnimarAndando(true);
		// Facing is compared with posInicial, not the current position; an equal x keeps the
		// current facing.
		if (vetorVolta.x > posInicial.x)
		{
			if(myTransform.localScale.x < 0f)
			{
				Flip(true);
			}
		}
		if (vetorVolta.x < posInicial.x)
		{
			if (myTransform.localScale.x > 0f)
			{
				Flip(false);
			}
		}
		// The first step is taken at once. The deveFundir field is passed, so a DefineOndeIr
		// target merges on arrival, while a random AI walk does only if the flag is already set.
		VoltarDentroCampo(deveFundir, velocidadeVolta);
	}

	public void TesteAudio()
	{
		if (anim_Controller.GetCurrentAnimatorStateInfo(0).IsName("Minerar"))
		{
		}
	}

	public Vector3 GetPosInicial()
	{
		return posInicial;
	}
	
	public void SetInicioContador(bool temp)
	{
		inicioCont = temp;
		contador = 0f;
	}

	public void MultiplicarAnimacao(float speed)
	{
		// The animator float is written only when the speed changes. Above 1, a player click is
		// registered with GameController unless the power bar is moving, on a change or a repeat
		// alike; 1 or below restores the initial volume.
		if (velocidadeAnimAtual != speed)
		{
			if (speed > 1f) {
				if (!GameController.controllerScript.movendoPowerBar) {
					GameController.controllerScript.AddCliquePlayer(gameObject);
				}
			}else{
				VoltarVolumeInicial();
			}
			anim_Controller.SetFloat("Multiplicador",speed);
		}else if(speed > 1f && !GameController.controllerScript.movendoPowerBar) {
			GameController.controllerScript.AddCliquePlayer(gameObject);
		}
		velocidadeAnimAtual = speed;
	}

	public void DobrarVolume()
	{
		if (audioSource != null)
		{
			audioSource.volume = volume_Tap;
		}
	}

	public void VoltarVolumeInicial()
	{
		if (audioSource != null)
		{
			audioSource.volume = volume_Inicial;
		}
	}

	public void AudioPlay()
	{
		// Plays only when the clip is not already playing and sound effects are enabled.
		if (!audioSource.isPlaying && MenuBehaviour.menuScript.CheckSomEffeitos())
		{
			audioSource.Play();
		}
	}

	public void AddGold()
	{
		globalController.AddGold(GPS);
	}
	
	public void SetLevelInicial(int level)
	{
		levelInicial = level;
	}

	public void DefineOndeIr(Vector3 temp)
	{
		// Sends the miner to a chosen point at speed 5 and merges on arrival.
		deveFundir = true;
		AndandoReset(temp, 5f);
	}

	public void PararTudo()
	{
		// Stops movement and the mining timer but leaves the walk animation on; velocidadeVolta is
		// preset to 2 for the next walk.
		contador = 0f;
		novoTempoMineracao = false;
		boolAnimacaoVoltar = false;
		velocidadeVolta = 2f;
		MultiplicarAnimacao(1f);
		AnimarMinerando(false);
		AnimarAndando(true);
		// After AnimarAndando, which starts the count again.
		inicioCont = false;	//LADO MINERADOR
	}

	public void TocaSom() {
		// A nugget is launched only while the scene is not moving; the sound has its own gates.
		if (!GameController.controllerScript.GetMovendoCenario()) {
			LancaPepita(level);
		}
		if (MenuBehaviour.menuScript.CheckSomEffeitos() && GameController.controllerScript.GetGameState() != GameStates.NOVO_PERSONAGEM && GameGlobals.globalScript.CheckifPodeTocar(level, indiceSom)) {
			// The new volume is stored as volume_Inicial, not applied to audioSource, so it takes
			// effect at the next VoltarVolumeInicial.
			volume_Inicial = GameGlobals.globalScript.VolumeToque(level);
			audioSource.Play();
		}
	}

	public void LancaPepita(int level)
	{
		Transform pepitaP = GameController.controllerScript.pepitaPool;	
		GameObject objLocal = GameController.controllerScript.pepitaPrefab;	

		// The first inactive child is reused. If every child is active, or the pool is empty, a
		// new prefab instance is added under the pool.
		if (pepitaP.childCount > 0)
		{
			for (int i = 0;i < pepitaP.childCount;i++)
			{
				if(!pepitaP.GetChild(i).gameObject.activeSelf)
				{
					objLocal = pepitaP.GetChild(i).gameObject;
					break;
				}
				else
				{
					if (i == pepitaP.childCount - 1)
					{
						objLocal = Instantiate(GameController.controllerScript.pepitaPrefab);
						objLocal.transform.SetParent(pepitaP);
						break;
					}
				}
			}
		}
		else
		{
			objLocal = Instantiate(GameController.controllerScript.pepitaPrefab);
			objLocal.transform.SetParent(pepitaP);
		}

		// The default offset is (-0.3, -0.403), mirrored in x when facing right; facing right, the
		// nugget appears at position + (0.3, -0.403).
		float modXP = -0.3f;
		float modYP = -0.403f;

		if (myTransform.localScale.x > 0)
		{
			modXP = -modXP;
		}

		Vector3 modPepitaPlayer = GameController.controllerScript.GetVectorPepitaPlayer(this.level);
		// A zero vector from GetVectorPepitaPlayer selects the default offset. A per-level offset
		// is mirrored in x in the same way.
		if (modPepitaPlayer == Vector3.zero)
		{
			modPepitaPlayer = new Vector3(modXP, modYP);
		}
		else
		{
			if (myTransform.localScale.x > 0) {
				modPepitaPlayer.x = -modPepitaPlayer.x;
			}
		}

		objLocal.transform.position = myTransform.position;
		objLocal.transform.position += modPepitaPlayer;

		objLocal.SetActive(true);

		GameController.controllerScript.LancaPepitaAnimCo(objLocal,level);
	}

	public float MudaAlturaPepita()
	{
		// Height offset by level: 1 gives 0.1, 2 gives 0.17, 3 gives 0.2, any other gives 0.
		float _modY = 0f;
		if (level == 1)
		{
			_modY += 0.1f;
		}
		else if (level == 2)
		{
			_modY += 0.17f;
		}
		else if (level == 3)
		{
			_modY += 0.2f;
		}
		return _modY;
	}

	public float MudaDistanciaPepita()
	{
		// Horizontal offset by level: 1 gives +0.15, 3 gives -0.17, any other gives 0.
		float _modX = 0f;
		if (level == 1)
		{
			_modX += 0.15f;
		}
		else if (level == 3)
		{
			_modX -= 0.17f;
		}
		return _modX;
	}

	public IEnumerator VerificaDistanciaCenario(){
		while(true){
			// Checks once per second for as long as the coroutine runs.
			yield return new WaitForSeconds(1f);

			if(!movendoAnimado){
				int _cenario = UIBehaviour.uiController.GetCenarioPermitido(false,level);

				// Reparents when the miner is under the wrong pool or more than 6 units from the
				// pool of its level's allowed scene. Only Personagem-tagged objects move, placed
				// at local (1,1,1).
				if(myTransform.parent.gameObject != GameGlobals.globalScript.listaPool[_cenario] || Vector2.Distance(myTransform.position,GameGlobals.globalScript.listaPool[_cenario].transform.position) > 6f) {
					if(gameObject.tag == "Personagem") {
						if(Vector2.Distance(myTransform.position,GameGlobals.globalScript.listaPool[_cenario].transform.position) > 6f) {
							Debug.Log("Culpa da distancia?");
						}
						Debug.Log("Meu cenario é diferente");
						myTransform.SetParent(GameGlobals.globalScript.listaPool[_cenario].transform);
						myTransform.localPosition = Vector3.one;
					}
				}
			}
		}
	}

	public IEnumerator SetOrderLayer(){
		while(true){
			// Recomputed every 15 frames.
			for(int i = 0;i < 15;i++){
				yield return new WaitForEndOfFrame();
			}
			// The order is -10 x y, truncated, so lower miners draw in front: y = -1.27 gives 12,
			// and y = 0.5 gives -5.
			float _orderLayerTemp = -myTransform.position.y * 10;
			SetOrderLayer((int)_orderLayerTemp);
		}
	}

	/// <summary>
	/// Delays the first-merge achievement until the game is back in the INGAME state.
	/// </summary>
	public IEnumerator AguardaINGAMEparaConquista(int indice){
		yield return new WaitForSeconds(0.6f);
		// After the 0.6 s wait, polls every frame.
		while(GameController.controllerScript.GetGameState() != GameStates.INGAME){
			yield return 0;
		}
		AchievementsManager.instance.EntregaConquistaFeita(indice);
	}
}
