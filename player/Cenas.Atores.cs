using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	public static EntregadorMiner entregador;
	public static DuendeBehaviour duende;
	public static EsmeraldaPepita props;
	public static GameObject recriarPrefab;

	/// <summary>
	/// The actors: the cart rail of scene 0, the elf with its anchors, the scheduled emerald and
	/// nugget, the god prefabs, the fever nugget shower, the effect pools and the recreate-universe
	/// prefab.
	/// </summary>
	static void MainAtores()
	{
		AtorCarrinhos();
		AtorDuende();
		AtorProps();
		AtorDeuses();
		AtorEfeitos();
		recriarPrefab = AtorRecriar();
	}

	/// <summary>
	/// The carts wait on a rail up the right edge of scene 0, beside the miners' play area (the
	/// ScreenClass margin keeps miners clear of it). The code moves them in pixel units (100 per
	/// world unit), stacking them upward from the front cart and releasing only carts within 4.5
	/// of the world origin, so the rail is scaled 0.01 and the front cart sits at (3.1, -3):
	/// slot k is 0.51 k above it, new carts slide down from above the screen, and a released cart
	/// drives off to the right.
	/// </summary>
	static void AtorCarrinhos()
	{
		entregador = Obj("EntregadorMiner").AddComponent<EntregadorMiner>();
		Transform trilho = Obj("Trilho", cenarios[0].transform, 3.1f, -3f).transform;
		trilho.localScale = new Vector3(0.01f, 0.01f, 1f);
		entregador.allCars = Obj("Carrinhos", trilho).transform;
		entregador.posFinal = Obj("PosFinal", trilho, 0, 0).transform;
		entregador.posInicial = Obj("PosInicial", trilho, 0, 1000).transform; // world (3.1, 7)
		entregador.posMorte = Obj("PosMorte", trilho, 200, 0).transform;      // world (5.1, -3)
		entregador.segundos = 10;
		for (int i = 0; i < 5; i++)
		{
			entregador.listaMasculina[i] = AtorCarrinho("CarrinhoMasc" + i, "Mineiro" + (i + 1));
			entregador.listaFeminina[i] = AtorCarrinho("CarrinhoFem" + i, "Mineira" + (i + 1));
		}
	}

	/// <summary>A cart prefab, in pixel units: back, miner (child 1) and front sprites.</summary>
	static GameObject AtorCarrinho(string nome, string mineiro)
	{
		GameObject c = Obj(nome);
		c.tag = "Carrinho";
		Caixa(c, 60, 50);
		Som(c, "SomCarrinho");
		Obj("Fundo", c.transform).AddComponent<SpriteRenderer>().sprite = Arte("CarrinhoFundo");
		Obj("Mineiro", c.transform, 0, 30).AddComponent<SpriteRenderer>().sprite = Arte(mineiro);
		Obj("Frente", c.transform).AddComponent<SpriteRenderer>().sprite = Arte("CarrinhoFrente");
		return Prefab(c);
	}

	/// <summary>
	/// The elf, hidden under its controller, and one anchor per scene where it shows up. The
	/// anchors are scaled 0.01 because EsmeraldaPepita.PosRandom places props around them in
	/// pixel units (about ±1.4 by ±2.7 world units).
	/// </summary>
	static void AtorDuende()
	{
		duende = Obj("Duende").AddComponent<DuendeBehaviour>();
		GameObject elfo = Obj("DuendePlayer", duende.transform, 0, 0, false);
		elfo.tag = "Duende";
		Caixa(elfo, 0.8f, 1f);
		duende.spritePerso = elfo.AddComponent<SpriteRenderer>();
		duende.spritePerso.sprite = Arte("Duende");
		duende.animController = elfo.AddComponent<Animator>();
		duende.duendePlayer = elfo;
		duende.gameController = gc;
		duende.segundosRisada = 4.5f; // the laugh's length
		duende.poolDuende = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			duende.poolDuende[i] = Obj("PosDuende" + i, cenarios[i].transform).transform;
			duende.poolDuende[i].localScale = new Vector3(0.01f, 0.01f, 1f);
		}
		gc.duendePlayer = elfo;
	}

	/// <summary>The scheduled emerald and nugget, hidden under their controller, on layer 9.</summary>
	static void AtorProps()
	{
		props = Obj("EsmeraldaPepita").AddComponent<EsmeraldaPepita>();
		props.esmeraldaPrefab = AtorProp("Esmeralda", "EsmeraldaProps");
		props.pepitaPrefab = AtorProp("Pepita", "PepitaProps");
		props.layerTeste = 1 << 9;
	}

	static GameObject AtorProp(string nome, string tag)
	{
		GameObject p = Obj(nome, props.transform, 0, 0, false);
		p.tag = tag;
		p.layer = 9;
		p.AddComponent<SpriteRenderer>().sprite = Arte(nome);
		Caixa(p, 0.6f, 0.6f);
		return p;
	}

	/// <summary>The five god prefabs; GPS doubles from 4e9 (a level-24 miner makes 1.5e9).</summary>
	static void AtorDeuses()
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject d = Obj("Deus" + i);
			d.tag = "God";
			d.AddComponent<SpriteRenderer>().sprite = Arte("Deus" + i);
			d.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Deus" + i };
			Som(d, "VozDeus" + i);
			Caixa(d, 1.5f, 2f);
			GodsBehaviour g = d.AddComponent<GodsBehaviour>();
			g.indice = i;
			g.GPS = 4e9 * (1 << i);
			g.vozes = new[] { Clip("VozDeus" + i + "a"), Clip("VozDeus" + i + "b") };
			g.idle = Arte("Deus" + i);
			gc.godsPrefab[i] = Prefab(d);
		}
	}

	/// <summary>The fever nugget shower, the flung-nugget pool and the smoke.</summary>
	static void AtorEfeitos()
	{
		GameObject chuva = Obj("ChuvaPepitas", null, 0, 0, false);
		PepitaPoolFever f = chuva.AddComponent<PepitaPoolFever>();
		f.posInicial = new Vector3(0, 7, 1); // just above the screen
		f.pepitasPorTempo = 4;
		// The ring of 90 slots.
		for (int i = 0; i < 90; i++) Obj("Pepita" + i, chuva.transform, 0, 7).AddComponent<SpriteRenderer>().sprite = Arte("PepitaFever");
		gc.pepitaPoolFeverGB = chuva;

		GameObject pepita = Obj("PepitaLancada");
		pepita.AddComponent<SpriteRenderer>().sprite = Arte("PepitaLancada");
		gc.pepitaPrefab = Prefab(pepita);
		gc.pepitaPool = Obj("PepitaPool").transform;
		for (int i = 0; i < 5; i++) Obj("PepitaLancada" + i, gc.pepitaPool, 0, 0, false).AddComponent<SpriteRenderer>().sprite = Arte("PepitaLancada");
		// Zero entries mean the default nugget offset (PersonagensBehaviour.LancaPepita).
		gc.listaPosPepitasPlayers = new Vector3[24];
		gc.listaPosPepitasPlayers_MASC = new Vector3[24];

		GameObject fumaca = Obj("Fumaca");
		fumaca.AddComponent<SpriteRenderer>().sprite = Arte("Fumaca");
		gc.fumacaPrefab = Prefab(fumaca);
		gc.fumacaPai = Obj("Fumacas").transform;
	}

	/// <summary>
	/// The recreate-universe prefab: music, and a white fade over the screen. Clip 0 outlasts the
	/// 2 s fade and the load; clip 1 ends it before tempoMusica (8.36 s).
	/// </summary>
	static GameObject AtorRecriar()
	{
		GameObject r = Obj("Recriar");
		r.AddComponent<AudioSource>();
		Transform tela = Ui("CanvasRecriar", r.transform).transform;
		RecriarManager m = r.AddComponent<RecriarManager>();
		m.fadeBranco = Imagem("FadeBranco", tela);
		m.sons = new[] { Clip("RecriarMusica", 4f), Clip("RecriarFim", 4f) };
		m.tempoMusica = 8.36f;
		return Prefab(r);
	}
}
