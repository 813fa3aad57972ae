using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	// Made here for the other parts (GameGlobals is created later, in MainGlobais, which sets
	// globais.lojaPerso/lojaUpgrade, lojaUpgrades.globals, every cards[i].globalScript and the HUD's
	// UIBehaviour.botaoSeguranca, which is botaoSegurancaCard).
	public static Loja_Personagens lojaPersonagens;
	public static Loja_Upgrades lojaUpgrades;
	public static Cards[] cards = new Cards[11];
	public static SegurancaBehaviour seguranca;
	public static DobrarProducaoUpgrade dobrarProducao;
	public static Loja_Shop lojaShop;
	public static Button botaoSegurancaCard;

	/// <summary>
	/// The three shops under the canvas: the miner shop (inactive, GameGlobals switches it on), the
	/// upgrade shop with its 11 cards, the guard cards and the 2x production boost, and the gem shop.
	/// The objects carrying Loja_Upgrades, SegurancaBehaviour, DobrarProducaoUpgrade and Loja_Shop
	/// stay active (their Start sets the singletons GameGlobals needs, and their coroutines run
	/// there); the panels they show start inactive.
	/// </summary>
	static void MainLojas()
	{
		LojaPersonagens();
		LojaUpgrades();
		LojaShop();
	}

	static void LojaPersonagens()
	{
		GameObject loja = Ui("Loja_Personagens", canvas, false);
		Loja_Personagens lp = lojaPersonagens = loja.AddComponent<Loja_Personagens>();
		lp.painel = loja.AddComponent<Image>();
		lp.antiRayPOP = Ui("AntiRay", loja.transform, false);
		lp.scroll = Ui("Scroll_Personagens", loja.transform).AddComponent<ScrollRect>();
		lp.rectScroll = (RectTransform)Ui("Conteudo", lp.scroll.transform).transform;
		lp.scroll.content = lp.rectScroll;
		lp.allCardsPai = lp.rectScroll;
		lp.painelInicialPos = (RectTransform)Ui("PainelInicialPos", loja.transform).transform;
		// One card width (the scene held it): the content widens and each card moves by this much.
		lp.espacamentoRect = lp.espacamentoCards = 300;
		// The dot on the HUD's miner-shop button: shown while the shop is closed.
		lp.notificacaoNewPlayer = Imagem("Notificacao_NovoMineiro", hud, false).gameObject;
		Botao("Fechar_Personagens", loja.transform, () => gc.DesativaLojaPersonagem());

		// The card template: Loja_Personagens clones it per miner and wires its buttons itself.
		GameObject card = Ui("Card_Mineiro", null);
		Texto("Nome", card.transform);
		Imagem("Imagem_Personagem", card.transform);
		Texto("Produz: GPS", card.transform);
		Texto("Compras:", card.transform);
		Botao("Gold_Comprar", card.transform);
		Botao("Esmeralda_Comprar", card.transform);
		Botao("Ads", card.transform, null, false);
		lp.cardsPrefab = Prefab(card);
		gc.loja_PersonagensController = lp;
	}

	static void LojaUpgrades()
	{
		GameObject raiz = Ui("Loja_Upgrades", canvas);
		Loja_Upgrades lu = lojaUpgrades = raiz.AddComponent<Loja_Upgrades>();
		GameObject painel = lu.painel = Ui("Painel_Upgrades", raiz.transform, false);
		lu.powerBarDesc = Texto("PowerBarDesc", painel.transform, "Combine mineradores para encher a barra de força!").gameObject;
		lu.powerBarDescTexto = Texto("PowerBarDescTexto", painel.transform, "Merge miners to fill the power bar!").gameObject;
		lu.scroll = Ui("Scroll_Upgrades", painel.transform).AddComponent<ScrollRect>();
		lu.cardsPanel = Ui("Cards_Panel", lu.scroll.transform);
		lu.scroll.content = (RectTransform)lu.cardsPanel.transform;
		// The resting position DesativaLojaUpgrades puts it back to.
		lu.cardsPanel.transform.localPosition = new Vector3(1622.255f, -18f, 1f);
		lu.liberarSprites = Artes("Liberar", 2);
		Botao("Fechar_Upgrades", painel.transform, () => gc.DesativaLojaUpgrades());

		// Guard cards (SegurancaBehaviour) and the 2x boost (DobrarProducaoUpgrade): each on an
		// always-active object holding its inactive panel. Both swap their panel with Painel_Upgrades.
		GameObject objSeguranca = Ui("Seguranca", raiz.transform);
		SegurancaBehaviour sb = seguranca = objSeguranca.AddComponent<SegurancaBehaviour>();
		GameObject painelSeg = lu.lojaSeguranca = sb.canvasCards = Ui("Painel_Seguranca", objSeguranca.transform, false);
		sb.canvasUpgrades = painel;
		GameObject objProducao = Ui("Dobrar_Producao", raiz.transform);
		DobrarProducaoUpgrade dp = dobrarProducao = objProducao.AddComponent<DobrarProducaoUpgrade>();
		GameObject painelProd = dp.canvasCards = Ui("Painel_Producao", objProducao.transform, false);
		dp.canvasUpgrades = painel;

		// The 11 upgrade cards. vantagem[nivel] is the owned effect, custo[nivelAparente] the next
		// price (gold; for cards 0, 4, 9, 10 the price at nivelAparente == nivelMax is in emeralds,
		// and card 5 always costs emeralds). Plain rising prices; effects start at the game's defaults.
		double[] ouro = { 0, 5000, 15000, 50000, 150000, 500000, 1500000, 5000000, 15000000, 50000000 };
		double[] ouroFimEsmeralda = { 0, 5000, 15000, 50000, 150000, 500000, 1500000, 50, 0, 0 };
		double[] ouroNivel9 = { 0, 5000, 15000, 50000, 50, 0, 0, 0, 0, 0 };
		double[] esmeralda = { 0, 10, 20, 30, 40, 50, 60, 80, 0, 0 };
		float[] nada = new float[10];
		string[] nomes = { "Horas Offline", "Seguranca", "Merges Fever", "Tempo Fever", "Carrinho", "Mineiros Por Cenario",
			"Ima", "Dobrar Producao", "Trocar Sexo", "Nivel Carrinho", "Liberacao Automatica" };
		float[][] vantagens = {
			new float[] { 0, 2, 3, 4, 6, 8, 10, 12, 16, 24 },        // 0: offline hours paid (none before a purchase)
			nada,                                                    // 1: guard card (opens Painel_Seguranca)
			new float[] { 50, 47, 44, 41, 38, 35, 32, 30, 28, 26 },  // 2: merges to fill the power bar
			new float[] { 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },     // 3: power fever seconds
			new float[] { 10, 9, 8, 7, 6, 5, 4, 3, 3, 3 },           // 4: seconds between carts
			new float[] { 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 },  // 5: miners per scene
			new float[] { 20, 18, 16, 14, 12, 10, 8, 6, 5, 4 },      // 6: magnet seconds per merge
			nada,                                                    // 7: 2x production (opens Painel_Producao)
			nada,                                                    // 8: change sex (opens the popup)
			new float[] { 1, 2, 3, 4, 5, 5, 5, 5, 5, 5 },            // 9: highest miner level in carts
			new float[] { 40, 30, 25, 20, 15, 12, 10, 8, 6, 5 },     // 10: seconds between auto releases
		};
		lu.allCards = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			GameObject g = lu.allCards[i] = Ui("Card_Upgrade" + i, lu.cardsPanel.transform);
			Cards c = cards[i] = g.AddComponent<Cards>();
			c.indice = i;
			c.Nome = nomes[i];
			// Card 9 tops out at level 5 (EntregadorMiner knows cart levels 1..5): 4 purchases.
			c.nivelMax = i == 9 ? 4 : 7;
			bool submenu = i == 1 || i == 7 || i == 8;
			c.custo = submenu ? new double[10] : (double[])(i == 5 ? esmeralda : i == 9 ? ouroNivel9 : i == 0 || i == 4 || i == 10 ? ouroFimEsmeralda : ouro).Clone();
			c.vantagem = (float[])vantagens[i].Clone();
			Texto("Nome", g.transform, nomes[i]);
			c.imagemCard = Imagem("Imagem_Upgrade", g.transform);
			c.imagensArray = Artes("Upgrade" + i + "_", 3);
			// Cards 1, 7 and 8 have no level: their next-level text (Cards still writes it) is hidden.
			if (!submenu) c.atualTexto = Texto("Atual:", g.transform);
			c.vantagemTexto = Texto("Proximo:", g.transform);
			c.vantagemTexto.gameObject.SetActive(!submenu);
			c.gameController = gc;
			// Cards 1, 7 and 8 are not bought through ComprarUpgrade: their button opens a submenu
			// (the guard cards, the 2x boost, the sex-change popup).
			int k = i;
			UnityEngine.Events.UnityAction acao = i == 1 ? () => sb.AtivaMenuSeguranca()
				: i == 7 ? () => dp.AtivaMenuProducao()
				: i == 8 ? () => POPUPManager.instance.AtivaPopUpTrocaSexo()
				: (UnityEngine.Events.UnityAction)(() => cards[k].ComprarUpgrade());
			// Gold and emerald purchases are one handler: ComprarUpgrade picks the currency.
			Button gold = Botao("Gold_Comprar", g.transform, acao);
			Button esm = Botao("Esmeralda_Comprar", g.transform, acao, false);
			c.botaoGold = gold.gameObject;
			c.botaoEsmeralda = esm.gameObject;
			c.custoGoldTexto = gold.transform.Find("Text").GetComponent<Text>();
			c.custoEsmeraldaTexto = esm.transform.Find("Text").GetComponent<Text>();
			// A submenu card's button keeps its label: Cards writes its (zero) price to the hidden text.
			if (submenu)
			{
				c.custoGoldTexto.text = c.custoEsmeraldaTexto.text = i == 8 ? "15" : "Abrir";
				c.custoGoldTexto = c.custoEsmeraldaTexto = c.vantagemTexto;
			}
		}
		// The sex card's label ("Atual: Masculino"), written by Loja_Upgrades.AtualizaCardSexoEscrito.
		Texto("Vantagem:", lu.allCards[8].transform);
		botaoSegurancaCard = lu.allCards[1].transform.Find("Gold_Comprar").GetComponent<Button>();
		dp.botaoCompra = lu.allCards[7].transform.Find("Gold_Comprar").GetComponent<Button>();
		dp._textoTempoRestante = Texto("Tempo_Restante", lu.allCards[7].transform);
		gc.lojaUpgrades = lu;

		// Guard cards: 8, because SaveLoad pads a saved list of 7 or fewer by one on every load.
		// Card 0 costs gold (price set at runtime, 5000 +15% per purchase), the others emeralds.
		// Card 0 lasts 1 hour (the tutorial says so).
		sb.scroll = Ui("Scroll_Seguranca", painelSeg.transform).AddComponent<ScrollRect>();
		sb.scroll.content = (RectTransform)Ui("Conteudo", sb.scroll.transform).transform;
		sb.vantagem = new[] { 1, 2, 3, 4, 6, 8, 12, 24 };
		sb.precoCards = new[] { 0, 5, 8, 10, 15, 20, 30, 50 };
		sb.numeroCompras = new int[8];
		sb.segurancas = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			int k = i;
			GameObject s = sb.segurancas[i] = Ui("Seguranca" + i, sb.scroll.content);
			Texto("Horas", s.transform, sb.vantagem[i] + "h");
			Texto("Compras", s.transform);
			Text preco = Texto("Preco", s.transform, i == 0 ? "" : sb.precoCards[i].ToString());
			if (i == 0) sb.segurancaUmPreco = preco;
			Botao("Comprar", s.transform, () => sb.ComprarSeguranca(k));
		}
		Botao("Voltar_Seguranca", painelSeg.transform, () => sb.VoltaCanvasUpgrade());
		Botao("Fechar_Seguranca", painelSeg.transform, () => sb.FechaTudo());

		// 2x production: six offers, hours and emerald prices.
		dp.horasProducao = new[] { 1, 2, 4, 6, 12, 24 };
		dp.custoProducao = new[] { 5, 10, 15, 20, 30, 50 };
		for (int i = 0; i < 6; i++)
		{
			int k = i;
			Button b = Botao("Producao" + i, painelProd.transform, () => dp.ComprarDobrarProducao(k));
			b.transform.Find("Text").GetComponent<Text>().text = dp.horasProducao[i] + "h: " + dp.custoProducao[i];
		}
		Botao("Voltar_Producao", painelProd.transform, () => dp.VoltaCanvasUpgrade());
	}

	static void LojaShop()
	{
		GameObject raiz = Ui("Loja_Shop", canvas);
		Loja_Shop ls = lojaShop = raiz.AddComponent<Loja_Shop>();
		GameObject painel = ls.canvas = Ui("Painel_Shop", raiz.transform, false);
		ls.contador = Texto("Contador", painel.transform);
		ls.contador.gameObject.SetActive(false);
		ls.botaoAdEsmeralda = Botao("Ad_Esmeralda", painel.transform, () => ls.AdCompraEsmeralda());
		// Product ids of Soomla/AssetStore.cs.
		foreach (string id in new[] { "id_60_esmeraldas", "id_200_esmeraldas", "id_500_esmeraldas", "id_1200_esmeraldas", "id_3500_esmeraldas", "id_remover_ads" })
			Botao("Comprar_" + id.Substring(3), painel.transform, () => ls.ComprarGood(id));
		Botao("Fechar_Shop", painel.transform, () => gc.DesativaLojaShop());
	}
}
