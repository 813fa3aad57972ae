using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	public static UIBehaviour ui;
	public static SoundsBehaviour sons;

	/// <summary>
	/// SoundsBehaviour with its sources, then the HUD under `hud` with UIBehaviour on the HUD root:
	/// readouts, power bar, cart gauge, icons, scene arrows, the HUD buttons (partesUI) and the
	/// new-miner reveal panel. Neither Start needs another's Start: both only need GameController,
	/// SoundsBehaviour and GameGlobals to exist (FindObjectOfType) and the miner XML to load.
	/// </summary>
	static void MainHud()
	{
		MainSons();

		ui = hud.gameObject.AddComponent<UIBehaviour>();
		gc.MainUI = hud.gameObject;

		// Readouts and the power-fever bar
		ui.texto_Gold = Texto("Gold", hud, "0");
		ui.texto_GPS = Texto("GPS", hud, "0");
		ui.texto_Esmeraldas = Texto("Esmeraldas", hud, "0");
		ui.PowerBar = Imagem("PowerBar", hud);
		ui.PowerBar.fillAmount = 0;
		ui.powerFeverEffect = Imagem("PowerFeverEfeito", hud);
		ui.powerFeverEffect.color = new Color(1, 1, 1, 0); // invisible until AtivaEfeitoFever
		ui.feverTexto = Imagem("FeverTexto", hud, false).gameObject;
		ui.interrogacaoFever = Imagem("InterrogacaoFever", hud, false).gameObject;

		// HUD buttons. partesUI order (TutorialManager unlocks 3, 4 and 5 by index; the rest are
		// locked and unlocked all together): 0 menu, 1 magnet, 2 go to top, 3 miner shop, 4 upgrades,
		// 5 gem shop.
		Button menu = Botao("BotaoMenu", hud, () => gc.AbreMenuPrincipal());
		// The magnet button is the magnet state icon: hidden until the magnet is bought, half
		// transparent with its child marker shown while switched off (AtivaImaUI).
		Button ima = Botao("BotaoIma", hud, () => gc.AtivaDesativaIma(true), false);
		Imagem("ImaDesligado", ima.transform);
		ui.imagemIma = ima.gameObject;
		Button topo = Botao("BotaoTopo", hud, () => gc.LevarParaTopo());
		// The miner-shop button shows the "hire" art (TrocaImagemContrate changes its sprite).
		Button contrate = Botao("BotaoContrate", hud, () => gc.AbreLojaPersonagem());
		ui.contrateUI = contrate.GetComponent<Image>();
		ui.contrateMasc = Arte("ContrateMasc");
		ui.contrateFem = Arte("ContrateFem");
		ui.contrateMasc_ING = Arte("ContrateMasc_ING");
		ui.contrateFem_ING = Arte("ContrateFem_ING");
		Button upgrades = Botao("BotaoUpgrades", hud, () => gc.AbreLojaUpgrades());
		Button loja = Botao("BotaoLoja", hud, () => gc.AbreLojaShop());
		ui.partesUI = new Button[] { menu, ima, topo, contrate, upgrades, loja };

		// Scene arrows: scenes are stacked downward, and MudaCenario(true) goes one scene deeper, so
		// the down arrow calls SobeCenario and the up arrow DesceCenario. AtivaSetas shows them.
		ui.setaCima = Botao("SetaCima", hud, () => ui.DesceCenario(), false).gameObject;
		ui.setaBaixo = Botao("SetaBaixo", hud, () => ui.SobeCenario(), false).gameObject;

		// Cart gauge (EntregadorMiner fills it in 10 steps) and its copy in the tutorial
		ui.spritesUICarrinho = Artes("CarrinhoUI", 10);
		ui.spriteCarrinho = Imagem("CarrinhoUI", hud);
		ui.spriteCarrinhoTuto = Imagem("CarrinhoTuto", hud, false);

		// Magnet effect: a world sprite that fades where the magnet merged
		GameObject spriteIma = Obj("ImaEfeito", null, 0, 0, false);
		ui.spriteIma = spriteIma.AddComponent<SpriteRenderer>();
		ui.spriteIma.sprite = Arte("ImaEfeito");

		// Status icons
		ui.imagemDuende = Imagem("IconeDuende", hud, false).gameObject;
		ui.imagemSeguranca = Imagem("IconeSeguranca", hud, false).gameObject;
		ui.tempoSegurancaRestante = Texto("TempoSeguranca", hud);
		ui.tempoSegurancaRestante.gameObject.SetActive(false);
		ui.dobroX2 = Imagem("IconeDobroX2", hud, false).gameObject;
		// botaoSeguranca is the "Gold_Comprar" Button of upgrade card 1 (built in MainLojas):
		// MainGlobais links it.
		ui.recriarUniversoIcone = Botao("RecriarUniverso", hud, () => POPUPManager.instance.AtivarPopUpRecriarUniverso(), false).gameObject;

		// God level and its 3 balls (scene 4)
		ui.levelsGod = Ui("LevelsGod", hud, false);
		Texto("Text", ui.levelsGod.transform, "Level: 0");
		ui.bolasPai = Ui("BolasGod", hud, false);
		ui.bolaAcesa = Arte("BolaAcesa");
		ui.bolaApagada = Arte("BolaApagada");
		ui.bolasGod = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			ui.bolasGod[i] = Imagem("Bola" + i, ui.bolasPai.transform);
			ui.bolasGod[i].sprite = ui.bolaApagada;
		}

		NovoMinerPainel();
	}

	/// <summary>The new-miner reveal: lights, the tapped miner, the tap hand and its name plate.</summary>
	static void NovoMinerPainel()
	{
		Transform p = Ui("NovoMiner", hud, false).transform;
		ui.novoMiner = p.gameObject;
		ui.tempoNovoMiner = 5f; // seconds of the tap phase (GameController waits 5 - 1.5 s on a new scene)
		ui.imagens = new Image[4];
		for (int i = 0; i < 4; i++) ui.imagens[i] = Imagem("Luz" + i, p);
		ui.nova_luz = Imagem("NovaLuz", p, false).gameObject;
		ui.mascaraLuz = Imagem("MascaraLuz", p).gameObject;

		Image minerador = Imagem("ImagemMinerador", p);
		minerador.gameObject.AddComponent<Animator>();
		Som(minerador.gameObject, "MinerTap").loop = true;
		ui.minerScript = minerador.gameObject.AddComponent<UI_NewMinerTap>();
		ui.imagemMinerador = minerador;

		ui.TapHand = Imagem("MaoTap", p, false);
		ui.TapHand.transform.localPosition = new Vector3(185f, 68f, 0f); // where NovoPersonagemCounter puts it back
		ui.maoTaps = Artes("MaoTap", 2);
		ui.nomeNovoMinerImagem = Imagem("NomeNovoMiner", p);
		ui.placaCimaNovoMiner = Imagem("PlacaNovoMiner", p);
		ui.placasCimaNewMiner = Artes("PlacaNovoMiner", 2); // 0 PT, 1 EN
		ui.nomesMinersMasc = Artes("NomeMasc", 24);
		ui.nomesMinersMascING = Artes("NomeMascING", 24);
		ui.nomesMinersFem = Artes("NomeFem", 24);
		ui.nomesMinersFemING = Artes("NomeFemING", 24);
	}

	/// <summary>SoundsBehaviour on its own object, each source on a child; music loops and is long.</summary>
	static void MainSons()
	{
		Transform r = Obj("Sons").transform;
		sons = r.gameObject.AddComponent<SoundsBehaviour>();
		AudioSource S(string n, float s = 1f) => Som(Obj(n, r), n, s);
		AudioSource[] A(string n, int k, float s = 1f)
		{
			AudioSource[] a = new AudioSource[k];
			for (int i = 0; i < k; i++) a[i] = S(n + i, s);
			return a;
		}

		sons.bg_Som = S("BG", 120f);
		sons.bg_Som.loop = true;
		// The scene-4 music layer: SoundsBehaviour takes every source on this object (2 needed).
		sons.supremosGOBJ = Obj("Supremos", r);
		for (int i = 0; i < 2; i++) Som(sons.supremosGOBJ, "Supremos" + i, 120f).loop = true;
		sons.velocidadeMute = 0.5f; // music fades out and back in about one second
		sons.velocidadeVoltaMute = 0.5f;

		sons.introNewPlayer = A("IntroNewPlayer", 2, 2f); // 0 male, 1 female voice
		sons.powerFever = A("PowerFever", 2, 2f);
		sons.duendeHit = A("DuendeHit", 3);
		sons.saindoCarrinho = A("SaindoCarrinho", 2);
		sons.GaneshBatidaGod = A("GaneshBatida", 5); // indices 0..4 are played
		sons.impactoJesus = A("ImpactoJesus", 2);
		sons.impactoDeus = A("ImpactoDeus", 2);
		sons.impactoSamu = A("ImpactoSamu", 2);
		sons.POPUPSemGold = A("SemGold", 4); // 0-1 male, 2-3 female
		sons.gritos_Cidade = A("GritoCidade", 4, 3f);
		sons.JesusBatidaGod = S("JesusBatida");
		sons.puloJesus = S("PuloJesus");
		sons.batidaDeus = S("BatidaDeus");
		sons.whooshSamu = S("WhooshSamu");
		sons.desembainhar = S("Desembainhar");
		sons.capaThor = S("CapaThor");
		sons.cenarioDown = S("CenarioDown");
		sons.cenarioUp = S("CenarioUp");
		sons.descobertaSupremo = S("DescobertaSupremo", 3f);
		sons.ima = S("Ima");
		sons.policiaMineira = S("PoliciaMineira", 3f);
		sons.mergeSom = S("Merge");
		sons.duendeRindo = S("DuendeRindo", 2f);
		sons.GodLevelUp = S("GodLevelUp", 2f);
		sons.clickIcon = S("ClickIcon");
		sons.ativaPopUp = S("AtivaPopUp");
		sons.fecharJanela = S("FecharJanela");
		sons.ferreiroOK = S("FerreiroOK");
		sons.buzzSound = S("Buzz");
		sons.letsGold = S("LetsGold");
		sons.pepita = S("Pepita");
		sons.esmeralda = S("Esmeralda");
		sons.cliquesRapidosSom = S("CliquesRapidos");
		sons.conquista = S("Conquista", 2f);
	}
}
