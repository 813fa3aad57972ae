/*
 * Builds the menu layer in code: the POPUPManager with its popups, the AchievementsManager, the
 * main menu with its panels and minerpedia, and the tutorial hand. Each Portuguese label made
 * through MenuTexto or MenuBotao is recorded, with its English text, in two parallel static lists
 * that MenuPrincipal hands to MenuBehaviour as arrays at its end, so popup labels built earlier
 * are swapped too. MainMenu's order matters: MenuPrincipal reads the POPUPManager stored in popups
 * and fills the AchievementsManager created just before it. Button lambdas reach other singletons
 * only when clicked, so GameGlobals need not exist yet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Cenas
{
	// ---- made here for the other parts ----
	public static POPUPManager popups;
	public static MenuBehaviour menu;
	public static AchievementsManager conquistas;
	public static MinerPediaController minerpedia;

	// Portuguese texts that MenuBehaviour.TrocaIdioma swaps for English, and their translations.
	static List<Text> menuTextos = new List<Text>();
	/// <summary>
	/// Both lists grow together, one entry each per recorded label, so menuTextosIng[i] is always
	/// the translation of menuTextos[i].
	/// </summary>
	static List<string> menuTextosIng = new List<string>();

	/// <summary>Popups, achievements, the main menu with its panels, the minerpedia and the tutorial hand.
	/// Start order: POPUPManager, AchievementsManager, MenuBehaviour (its Start runs StatusLoad, which needs
	/// the other two started).</summary>
	static void MainMenu()
	{
		// The lists are static and outlive a call, so without clearing them a second build would
		// append a new set after the old one, and the arrays handed to MenuBehaviour would also
		// carry stale Text objects from the earlier build.
		menuTextos.Clear();
		menuTextosIng.Clear();
		// Popups first: MenuPrincipal copies popups into a local that the restart-game button's
		// lambda captures, and a null there would make that click throw.
		MenuPopUps();
		// Created before MenuPrincipal, which fills its text, list parent and English arrays; it
		// is created active, outside the inactive menu panels.
		conquistas = Ui("AchievementsManager", canvas).AddComponent<AchievementsManager>();
		MenuPrincipal();
		MenuTutorial();
	}

	/// <summary>
	/// Creates a Text showing the Portuguese string and records it, with its English counterpart,
	/// at the same index of the two lists.
	/// </summary>
	static Text MenuTexto(string nome, Transform pai, string pt, string en)
	{
		Text t = Texto(nome, pai, pt);
		menuTextos.Add(t);
		menuTextosIng.Add(en);
		return t;
	}

	static Button MenuBotao(string nome, Transform pai, UnityAction acao, string pt, string en, bool ativo = true)
	{
		Button b = Botao(nome, pai, acao, ativo);
		// Relies on the button built by Botao having a child named Text with a Text component;
		// Transform.Find returns null for a missing child, and the GetComponent call would then
		// throw.
		Text t = b.transform.Find("Text").GetComponent<Text>();
		t.text = pt;
		menuTextos.Add(t);
		menuTextosIng.Add(en);
		return b;
	}

	/// <summary>A popup under popupsRaiz, inactive at start, with a background and an optional title.</summary>
	static GameObject MenuPopUp(string nome, string pt = null, string en = null)
	{
		// Inactive under popupsRaiz, so each popup is hidden at start; its background sprite is
		// looked up by the popup's own name.
		GameObject p = Ui(nome, popupsRaiz, false);
		p.AddComponent<Image>().sprite = Arte(nome);
		// A null pt skips the title entirely, so nothing is added to the swap lists and en is
		// ignored.
		if (pt != null) MenuTexto("Titulo", p.transform, pt, en);
		return p;
	}

	static void MenuPopUps()
	{
		GameObject g = Ui("POPUPManager", canvas);
		g.AddComponent<Animator>();
		POPUPManager pm = popups = g.AddComponent<POPUPManager>();
		pm.antiRay = Imagem("AntiRay", popupsRaiz, false).gameObject;

		GameObject p = MenuPopUp("PopUpTutorial");
		pm.popUpTutorial = p;
		pm.tutorialFundoImagem = Imagem("Fundo", p.transform);
		pm.tutorialFundo = Artes("TutorialFundo", 3); // 0 plain; 1, 2: step 1 in Portuguese, male/female
		pm.textoTutorial = Texto("Texto", p.transform);
		Botao("TutorialOK", p.transform, () => pm.DesativaPOPUPTutorial());

		// p is reused for each popup in turn; each button's lambda captures pm, not p, so
		// reassigning p leaves earlier handlers unchanged.
		p = pm.popUpSemGold = MenuPopUp("PopUpSemGold", "Ops!", "Oops!");
		pm.textoOPS = Texto("Texto", p.transform);
		Botao("SemGoldOK", p.transform, () => pm.DesativarPopUpSemFundos());
		// Here p becomes the AntiRayTutoGold overlay rather than a popup, so the Gold and GPS
		// texts below are its children and are not recorded for translation.
		p = pm.antiRayTutoGold = Imagem("AntiRayTutoGold", popupsRaiz, false).gameObject;
		pm.tutoGoldText = Texto("Gold", p.transform);
		pm.tutoGPSText = Texto("GPS", p.transform);
		pm.antiRayTutoTrilho = Imagem("AntiRayTutoTrilho", popupsRaiz, false).gameObject;
		pm.antiRayTutoCarro = Imagem("AntiRayTutoCarro", popupsRaiz, false).gameObject;
		pm.antiRaySeta = Imagem("AntiRaySeta", popupsRaiz, false).gameObject;

		p = pm.popUpSemEspaco = MenuPopUp("PopUpSemEspaco", "Sem espaço! Junte seus mineiros para liberar espaço.", "No space! Merge your miners to free some space.");
		Botao("SemEspacoOK", p.transform, () => pm.DesativarPopUpSemEspaco());

		p = pm.popUpGoldBonus = MenuPopUp("PopUpGoldBonus", "Bem-vindo de volta!", "Welcome back!");
		pm.textoGoldBonus = Texto("Texto", p.transform);
		Botao("GoldBonusOK", p.transform, () => pm.DesativarPopUpGoldBonus());

		p = pm.popUpTimeTravel = MenuPopUp("PopUpTimeTravel", "Viajou no tempo? O relógio do aparelho mudou.", "Time travel? The device clock changed.");
		Botao("TimeTravelOK", p.transform, () => pm.DesaTivaPopUpTimeTravel());

		p = pm.popUpSexo = MenuPopUp("PopUpSexo", "Escolha seus personagens", "Choose your characters");
		MenuBotao("SexoMasculino", p.transform, () => pm.EscolheSexoTutorial(true), "Mineiros", "Male miners");
		MenuBotao("SexoFeminino", p.transform, () => pm.EscolheSexoTutorial(false), "Mineiras", "Female miners");

		p = pm.popUpSair = MenuPopUp("PopUpSair", "Deseja sair do jogo?", "Do you want to quit the game?");
		MenuBotao("SairSim", p.transform, () => pm.SairJogo(true), "Sim", "Yes");
		MenuBotao("SairNao", p.transform, () => pm.SairJogo(false), "Não", "No");

		p = pm.popUpRecriarUniverso = MenuPopUp("PopUpRecriarUniverso", "Recriar o universo? Você recomeça e guarda suas esmeraldas.", "Recreate the universe? You start over and keep your emeralds.");
		// GameGlobals.globalScript is read when the button is clicked, not now; GameGlobals is
		// only created later, in MainGlobais.
		MenuBotao("RecriarSim", p.transform, () => GameGlobals.globalScript.RecriarUniverso(), "Sim", "Yes");
		MenuBotao("RecriarNao", p.transform, () => pm.DesativarPopUpRecriarUniverso(), "Não", "No");

		p = pm.popUpBoa = MenuPopUp("PopUpBoa", "Boa!", "Nice!");
		pm.textoAviso = Texto("Texto", p.transform);
		Botao("BoaOK", p.transform, () => pm.DesativarPopUpBoa());

		// The 15-emerald price in this title matches the "15" label given to upgrade card 8 in
		// LojaUpgrades; a price change needs both texts updated.
		p = pm.popUpTrocaSexo = MenuPopUp("PopUpTrocaSexo", "Trocar o sexo dos personagens por 15 esmeraldas? O jogo será recarregado.", "Change the characters' sex for 15 emeralds? The game will reload.");
		// Loja_Upgrades.upgradeScript is likewise resolved at click time.
		MenuBotao("TrocaSexoSim", p.transform, () => Loja_Upgrades.upgradeScript.TrocarSexo(), "Sim", "Yes");
		MenuBotao("TrocaSexoNao", p.transform, () => pm.DesativarPopUpTrocaSexo(), "Não", "No");

		p = pm.popUpReiniciarJogo = MenuPopUp("PopUpReiniciarJogo", "Reiniciar o jogo? Todo o progresso será perdido.", "Restart the game? All progress will be lost.");
		MenuBotao("ReiniciarSim", p.transform, () => pm.ReiniciarJogoGarantia(), "Sim", "Yes");
		MenuBotao("ReiniciarNao", p.transform, () => pm.DesativaPopUpReiniciarJogo(), "Não", "No");

		p = pm.popUpGarantiaReiniciar = MenuPopUp("PopUpGarantiaReiniciar", "Atenção! Reiniciar não devolve as compras.", "Warning! Restarting does not refund purchases.");
		pm.textoReiniciar = Texto("Texto", p.transform);
		pm.imagemPopUpSairShop = Imagem("ItemShop", p.transform);
		pm.precoShop = Texto("Preco", p.transform);
		pm.imagensShop = Artes("ItemShop", 6); // 0 remove ads, 1-5 emerald packs (MenuBehaviour.itensCompradosShop)
		// The store catalogue (src/Soomla/AssetStore.cs) has one price per item; both lists use it.
		pm.precos = new float[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
		// Same six values as precos, and six entries to match the six ItemShop sprites above.
		pm.precosING = new float[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
		// Delete is called directly from this second popup, with no further confirmation step.
		MenuBotao("GarantiaReiniciar", p.transform, () => SaveLoad.saveLoadScript.Delete(), "Reiniciar mesmo assim", "Restart anyway");
		MenuBotao("GarantiaCancelar", p.transform, () => pm.DesativaPopUoReiniciarJogoGarantia(), "Cancelar", "Cancel");

		p = pm.popUpOpsGeral = MenuPopUp("PopUpOpsGeral");
		pm.opsGeralImagemFundo = Imagem("Fundo", p.transform);
		pm.opsFundo = Artes("OpsFundo", 3); // 0 any error; 1, 2: no connection in Portuguese/English
		pm.textoOpsGeral = Texto("Texto", p.transform);
		Botao("OpsGeralOK", p.transform, () => pm.DesativaPopUpOpsGeral());

		p = pm.popUpAvalieApp = MenuPopUp("PopUpAvalieApp", "Gostou do jogo? Avalie e ganhe 1 esmeralda!", "Enjoying the game? Rate it and get 1 emerald!");
		Imagem("Miner", p.transform);
		MenuBotao("AvaliarAgora", p.transform, () => pm.AvaliarApp(true), "Avaliar", "Rate");
		MenuBotao("AvaliarDepois", p.transform, () => pm.AdiarAppRate(), "Depois", "Later");

		// The achievement banner: children 1, 2, 3 = name, description, image (POPUPManager.GanhaConqusta).
		p = pm.conquistaTopo = Ui("ConquistaTopo", popupsRaiz, false);
		pm._animConquista = p.AddComponent<Animator>();
		// Fundo is created first and takes child index 0, which puts Nome, Descricao and Imagem at
		// 1, 2 and 3; adding a child before them shifts those indices.
		Imagem("Fundo", p.transform);
		Texto("Nome", p.transform);
		Texto("Descricao", p.transform);
		Imagem("Imagem", p.transform);
		pm.conquistasImagens = Artes("ConquistaImagem", 4); // achievements 1, 4, 11, 12
	}

	static void MenuPrincipal()
	{
		// The restart-game option button below opens its popup through this manager.
		POPUPManager pm = popups;
		GameObject g = Ui("Menu", canvas);
		g.AddComponent<Animator>();
		MenuBehaviour mb = menu = g.AddComponent<MenuBehaviour>();

		// conteudoMenu holds the whole menu and starts inactive; the Animator sits on its active
		// parent.
		Transform conteudo = (mb.conteudoMenu = Ui("ConteudoMenu", g.transform, false)).transform;
		Image titulo = Imagem("TituloMenu", conteudo);
		// The argument of AbreConteudo is the index into outrosConteudos; 4 is skipped, so Info
		// opens panel 5.
		Button[] abre = {
			MenuBotao("AbreConquistas", conteudo, () => mb.AbreConteudo(0), "Conquistas", "Achievements"),
			MenuBotao("AbreMinerpedia", conteudo, () => mb.AbreConteudo(1), "Minerpédia", "Minerpedia"),
			MenuBotao("AbreEstatisticas", conteudo, () => mb.AbreConteudo(2), "Estatísticas", "Statistics"),
			MenuBotao("AbreOpcoes", conteudo, () => mb.AbreConteudo(3), "Opções", "Options"),
			MenuBotao("AbreInfo", conteudo, () => mb.AbreConteudo(5), "Informações", "Info"),
		};
		// The title and the menu buttons carry Portuguese art, swapped for the English art.
		mb.imagensParaTrocar = new Image[] { titulo, abre[0].GetComponent<Image>(), abre[1].GetComponent<Image>(),
			abre[2].GetComponent<Image>(), abre[3].GetComponent<Image>(), abre[4].GetComponent<Image>() };
		// Sized from imagensParaTrocar, so the English art list has one sprite per swapped image,
		// six here, matched by index.
		mb.imagensIng = Artes("MenuIng", mb.imagensParaTrocar.Length);
		mb.botaoFechar = Botao("FecharMenu", conteudo, () => mb.FechaMenu()).gameObject;
		// Back starts hidden; on the top-level menu only the close button shows.
		mb.botaoVoltar = Botao("VoltarMenu", conteudo, () => mb.VoltaMenu(), false).gameObject;

		Transform outros = (mb.paiOutrosConteudos = Ui("OutrosConteudos", conteudo, false)).transform;
		// Index 4 is never opened by the code (AbreConteudo has no case 4): an empty panel.
		string[] paineis = { "Conquistas", "Minerpedia", "Estatisticas", "Opcoes", "Conteudo4", "Info" };
		mb.outrosConteudos = new GameObject[paineis.Length];
		// Each panel is an inactive Image; its position in paineis is the index AbreConteudo
		// receives.
		for (int i = 0; i < paineis.Length; i++) mb.outrosConteudos[i] = Imagem(paineis[i], outros, false).gameObject;

		// 0 achievements: AchievementsManager (active, outside the panels) reads this list.
		Transform painel = mb.outrosConteudos[0].transform;
		conquistas.conquistasTexto = Texto("ConquistasTexto", painel);
		Transform lista = conquistas.conquistasPai = Ui("ListaConquistas", painel).transform;
		// All four achievement arrays hold 21 entries in the same order: the Portuguese name and
		// description go straight onto card i, the English ones into AchievementsManager for the
		// swap; nomes alone sets the card count.
		string[] nomes = {
			"Primeira pepita", "Primeira combinação", "Fora daqui!", "Divino", "Produção em dobro",
			"Caçador de pepitas", "Dedo ágil", "Dedo incansável", "Dedo lendário", "Chefe da estação",
			"Nova identidade", "Bem protegido", "Velho conhecido", "Mestre das combinações", "Big Bang",
			"Explorador", "Melhoria máxima", "Recrutador", "Grande recrutador", "Primeira esmeralda",
			"Colecionador de esmeraldas" };
		string[] descricoes = {
			"Colete sua primeira pepita de ouro.", "Junte dois mineiros iguais pela primeira vez.",
			"Expulse o Mr. Apelão cutucando-o 10 vezes.", "Invoque um deus.", "Compre o dobro de produção.",
			"Colete 100 pepitas de ouro.", "Toque na tela 1.000 vezes.", "Toque na tela 10.000 vezes.",
			"Toque na tela 100.000 vezes.", "Libere 1.000 mineiros dos carrinhos.", "Troque o sexo dos seus personagens.",
			"Compre 120 horas de segurança.", "Veja o Mr. Apelão aparecer 30 vezes.", "Faça 100 combinações.",
			"Recrie o universo.", "Chegue a um novo cenário.", "Leve uma melhoria ao nível máximo.",
			"Contrate 100 mineiros.", "Contrate 500 mineiros.", "Colete sua primeira esmeralda.", "Junte 100 esmeraldas." };
		conquistas.nomesING = new[] {
			"First nugget", "First merge", "Get out!", "Divine", "Double production",
			"Nugget hunter", "Quick finger", "Tireless finger", "Legendary finger", "Station master",
			"New identity", "Well protected", "Old acquaintance", "Merge master", "Big Bang",
			"Explorer", "Maxed out", "Recruiter", "Great recruiter", "First emerald",
			"Emerald collector" };
		conquistas.descricaoING = new[] {
			"Collect your first gold nugget.", "Merge two equal miners for the first time.",
			"Drive Rob, the elf away by poking him 10 times.", "Summon a god.", "Buy double production.",
			"Collect 100 gold nuggets.", "Tap the screen 1,000 times.", "Tap the screen 10,000 times.",
			"Tap the screen 100,000 times.", "Release 1,000 miners from the carts.", "Change your characters' sex.",
			"Buy 120 hours of guards.", "See Rob, the elf appear 30 times.", "Make 100 merges.",
			"Recreate the universe.", "Reach a new scenario.", "Upgrade a card to its maximum level.",
			"Hire 100 miners.", "Hire 500 miners.", "Collect your first emerald.", "Gather 100 emeralds." };
		// Card i carries index i in its name, which ties it to position i in nomesING and
		// descricaoING.
		for (int i = 0; i < nomes.Length; i++)
		{
			Transform c = Ui("Conquista (" + i + ")", lista).transform;
			Imagem("Fundo", c);
			Botao("Face", c); // the share listener is added by AchievementsManager.CarregaConquistas
			Texto("Nome", c, nomes[i]);
			Texto("Descricao", c, descricoes[i]);
			if (i == 1 || i == 4 || i == 11 || i == 12) Imagem("NomeImagem", c); // the name as Portuguese art
		}

		// The minerpedia controller lives on panel 1 itself, an inactive object, so its Start
		// cannot run until that panel is first shown.
		MenuMinerpedia(mb, mb.outrosConteudos[1]);

		// 2 statistics
		painel = mb.outrosConteudos[2].transform;
		// allStatsScroll holds the twelve status texts and two summary texts below; the
		// IndicativoBaixo marker sits outside it, on the panel, hidden at start.
		Transform stats = (mb.allStatsScroll = Ui("AllStats", painel)).transform;
		mb.statusLista = new Text[12];
		for (int i = 0; i < 12; i++) mb.statusLista[i] = Texto("Status (" + i + ")", stats);
		mb.textoPersonagens = Texto("TextoPersonagens", stats);
		mb.comprasTodosPersonagens = Texto("ComprasPersonagens", stats);
		mb.indicativoBaixo = Imagem("IndicativoBaixo", painel, false).gameObject;

		// 3 options
		painel = mb.outrosConteudos[3].transform;
		mb.volumeEfeitos = Ui("VolumeEfeitos", painel).AddComponent<Scrollbar>();
		// Five steps snap each bar to 0, 0.25, 0.5, 0.75 or 1.
		mb.volumeEfeitos.numberOfSteps = 5;
		// The listener drops the new value; TrocaVolumeEfeitos takes no argument.
		mb.volumeEfeitos.onValueChanged.AddListener(v => mb.TrocaVolumeEfeitos());
		mb.volumeBG = Ui("VolumeBG", painel).AddComponent<Scrollbar>();
		mb.volumeBG.numberOfSteps = 5;
		mb.volumeBG.onValueChanged.AddListener(v => mb.TrocaVolumeBG());
		MenuTexto("TextoEfeitos", painel, "Efeitos", "Effects");
		MenuTexto("TextoMusica", painel, "Música", "Music");
		// The tick image is a child of its toggle button, created after the button's label.
		mb.tickBG = Imagem("TickBG", MenuBotao("SomBG", painel, () => mb.TrocaSom(true), "Música liga/desliga", "Music on/off").transform);
		mb.tickSons = Imagem("TickSons", MenuBotao("SomEfeitos", painel, () => mb.TrocaSom(false), "Efeitos liga/desliga", "Effects on/off").transform);
		mb.tickOn = Arte("TickOn");
		mb.tickOff = Arte("TickOff");
		// This label is in the swap lists, so it names the language in use: Português before the
		// swap, English after it.
		MenuBotao("Idioma", painel, () => mb.TrocaLinguagem(), "Idioma: Português", "Language: English");
		MenuBotao("ReiniciarJogo", painel, () => pm.AtivaPopUpReiniciarJogo(), "Reiniciar jogo", "Restart game");

		// 5 info
		painel = mb.outrosConteudos[5].transform;
		mb.infoTransform = (RectTransform)Ui("ConteudoInfo", painel).transform;
		// The Portuguese info text starts active and the English one inactive; these are two
		// separate objects, not entries in the swap lists.
		mb.textoInfoPort = Texto("TextoInfoPort", mb.infoTransform, "Contrate mineiros, junte dois iguais para descobrir um mineiro melhor e colete ouro, mesmo com o jogo fechado. Proteja sua mina do Mr. Apelão e recrie o universo quando chegar aos deuses.").gameObject;
		mb.textoInfoIng = Texto("TextoInfoIng", mb.infoTransform, "Hire miners, merge two equal ones to discover a better miner and collect gold, even while the game is closed. Protect your mine from Rob, the elf and recreate the universe once you reach the gods.").gameObject;
		mb.textoInfoIng.SetActive(false);

		// Snapshot taken here: it already includes every popup label from MenuPopUps, but a label
		// recorded after this line would never be swapped.
		mb.textosParaTrocar = menuTextos.ToArray();
		mb.textosIng = menuTextosIng.ToArray();
	}

	/// <summary>The minerpedia panel: the grid (53 cards: 24 male, 24 female, 5 gods) and the detail card.</summary>
	static void MenuMinerpedia(MenuBehaviour mb, GameObject painel)
	{
		MinerPediaController mp = minerpedia = painel.AddComponent<MinerPediaController>();
		mp._branca = Color.white;
		mp._preta = Color.black;
		// 53 = 24 male + 24 female miners + 5 gods.
		mp.numeroPlayers = 53;
		// Grid in UI units: 4 columns from the top left, 160 apart.
		mp.colunas = 4;
		mp.espacamentoX = 160;
		mp.espacamentoY = -160;
		mp.escala = 1;
		mp.posInicial = Ui("PosInicial", painel.transform).transform;
		// With 4 columns 160 apart starting at x -240, column centres fall at -240, -80, 80 and
		// 240, symmetric about the panel centre; 53 cards need 14 rows, the last holding one card.
		mp.posInicial.localPosition = new Vector3(-240, 300, 0);
		mp.allMiners = Ui("AllMiners", painel.transform).transform;
		mb.allMinersScroll = mp.allMiners.gameObject;
		// Built without a parent and turned into the cardPadrao prefab, carrying only an Image and
		// a Button.
		GameObject card = Ui("CardMinerpedia", null);
		card.AddComponent<Image>();
		card.AddComponent<Button>();
		mp.cardPadrao = Prefab(card);
		mp.antiRayPopUP = Imagem("AntiRayMinerpedia", painel.transform, false).gameObject;

		// The detail card starts hidden; only conteudoCard and fundo are stored, and the texts and
		// image under conteudoCard keep no references here.
		GameObject d = mp.paiIndividual = Ui("DetalheMiner", painel.transform, false);
		StructPlayerMinerpedia sp = d.AddComponent<StructPlayerMinerpedia>();
		sp.conteudoCard = Ui("ConteudoCard", d.transform).transform;
		Texto("Nome", sp.conteudoCard);
		Texto("Descricao", sp.conteudoCard);
		Texto("GPS", sp.conteudoCard);
		Imagem("Imagem", sp.conteudoCard);
		sp.fundo = Ui("Fundo", d.transform).transform;
		Imagem("Atual", sp.fundo).gameObject.AddComponent<Animator>();
		Transform topo = Ui("Topo", d.transform).transform;
		mp.atual = Imagem("ImagemAtual", topo);
		// Three past and three future images flank the current one in the top strip.
		mp.passado = new Image[3];
		mp.futuro = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			mp.passado[i] = Imagem("Passado (" + i + ")", topo);
			mp.futuro[i] = Imagem("Futuro (" + i + ")", topo);
		}
		mp.setas = new[] {
			Botao("SetaEsquerda", d.transform, () => mp.TrocaMinerAtual(false)).gameObject,
			Botao("SetaDireita", d.transform, () => mp.TrocaMinerAtual(true)).gameObject };
		Botao("FecharMiner", d.transform, () => mp.FecharSecundario());
	}

	/// <summary>The tutorial hand: a world sprite, inactive until GameController.IniciaTutorial.</summary>
	static void MenuTutorial()
	{
		// The hand starts inactive with no parent; sorting order 100 draws it over renderers of
		// lower order, and its miner child at 99 draws just under the hand.
		GameObject mao = Obj("MaoTutorial", null, 0, 0, false);
		SpriteRenderer r = mao.AddComponent<SpriteRenderer>();
		r.sortingOrder = 100;
		GameObject filho = Obj("MinerMao", mao.transform);
		SpriteRenderer rf = filho.AddComponent<SpriteRenderer>();
		rf.sortingOrder = 99;
		TutorialManager tm = mao.AddComponent<TutorialManager>();
		tm._renderer = r;
		tm._rendererFilho = rf;
		tm.filhoSprite = filho;
		tm.maos = Artes("Mao", 2);
		tm.playerSprite = Artes("MinerTutorial", 2); // male, female
		tm.numeroTutoriaisTotal = 34; // cases 33 and 34 exist in ConfirmaTuto
		tm.velocidadeMao = 5f;
		tm.tremedeira = 0.1f;
		tm.velocidadeTremedeira = 0.2f;
		// Where the hand points (world units; the HUD has no world position, so these only place the
		// sprite): 0 the first cart, 1 miner-shop button, 2 buy button / upgrade card, 3 close button,
		// 4 upgrades button, 5 gem-shop button.
		tm.posicoesMao = new[] {
			new Vector3(-2.4f, 3f, 0), new Vector3(0f, -5.6f, 0), new Vector3(1.8f, 1.5f, 0),
			new Vector3(3f, 4.5f, 0), new Vector3(-1.6f, -5.6f, 0), new Vector3(2.8f, 5.8f, 0) };
		// GameController receives the hand object, not the TutorialManager component.
		gc.TutorialManagerGOBJ = mao;
	}
}
