/*
 * Drives the shops with the same click commands a player uses, then reads the results back from
 * GameGlobals, GameController, the card objects and the HUD. Each test starts from
 * Jogo.SemTutorial, which makes a new data folder past the tutorial, so no purchase carries over
 * between tests. Jogo.Reabrir then restarts on that same folder to check what the save keeps.
 * Where a real wait would take hours, a test moves a stored end time into the past and runs a few
 * seconds so that the game's own timer ends the effect. Popups are checked through Jogo.Popup,
 * which runs a tenth of a second first.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs "miner shop", "upgrade cards", "guard cards", "2x production boost" and "changing sex".</summary>
public class LojasTest
{
	/// <summary>
	/// An expression-bodied property, read again on each use, so after Jogo.Reabrir it gives the
	/// new scene's globals instead of the ones from before the restart.
	/// </summary>
	static GameGlobals G => GameGlobals.globalScript;

	[Fact]
	public void LojaDeMineirosVendePorOuroEEsmeraldasEAvisaSemFundosESemEspaco()
	{
		Jogo.SemTutorial();
		Jogo.Comando("click BotaoContrate");
		int mineiros = G.GetPlayersInPool(0);
		double ouro = G.GetGoldTotal();
		float preco = G.GetPrecoGoldPlayer(0);
		Jogo.Comando("click Card_Mineiro(Clone)/Gold_Comprar");
		Assert.Equal(ouro - preco, G.GetGoldTotal(), 0);
		// Each gold purchase raises that level's price by 15%: a price p becomes p * 1.15. The
		// comparison is to two decimals because the price is a float.
		Assert.Equal(preco * 1.15f, G.GetPrecoGoldPlayer(0), 2);
		Assert.Equal(1, G.GetNumeroCompras(0));
		Assert.Equal(mineiros + 1, G.GetPlayersInPool(0));

		// Emeralds: the XML's Diamante price of level 1 (5).
		G.AddEsmeraldas(7);
		// With the price of 5, the 7 emeralds leave 2. The second try finds too few, so it must
		// show PopUpSemGold and change neither the emeralds nor the pool.
		Jogo.Comando("click Card_Mineiro(Clone)/Esmeralda_Comprar");
		Assert.Equal(2, G.GetEsmeraldasTotal());
		Assert.Equal(mineiros + 2, G.GetPlayersInPool(0));
		Jogo.Comando("click Card_Mineiro(Clone)/Esmeralda_Comprar");
		Assert.True(Jogo.Popup("PopUpSemGold"));
		Assert.Equal(2, G.GetEsmeraldasTotal());
		Jogo.Comando("click SemGoldOK");

		// Adding the negative of the total brings gold to exactly zero, so the gold purchase fails
		// as well.
		G.AddGold(-G.GetGoldTotal());
		Jogo.Comando("click Card_Mineiro(Clone)/Gold_Comprar");
		Assert.True(Jogo.Popup("PopUpSemGold"));
		Assert.Equal(mineiros + 2, G.GetPlayersInPool(0));
		Jogo.Comando("click SemGoldOK");

		G.AddGold(1e6);
		// Deliveries cost nothing, so the pool is filled to its limit. The next purchase can then
		// only fail for lack of space, and the unchanged gold shows that a full pool charges
		// nothing.
		while (G.GetPlayersInPool(0) < G.GetNumeroPlayerPorPool())
			GameController.controllerScript.EntregaMiner(0);
		double cheio = G.GetGoldTotal();
		Jogo.Comando("click Card_Mineiro(Clone)/Gold_Comprar");
		Assert.True(Jogo.Popup("PopUpSemEspaco"));
		Assert.Equal(cheio, G.GetGoldTotal(), 0);
	}

	[Fact]
	public void CartasDeUpgradeSobemAteOMaximoAplicamOEfeitoESobrevivemAoReinicio()
	{
		Jogo.SemTutorial();
		Jogo.Comando("click BotaoUpgrades");
		G.AddGold(1e8);
		double ouro = G.GetGoldTotal();
		// Card 5's emerald button is clicked with no emeralds, so only the no-funds popup appears.
		Jogo.Comando("click Card_Upgrade5/Esmeralda_Comprar");
		Assert.True(Jogo.Popup("PopUpSemGold"));
		Jogo.Comando("click SemGoldOK");

		// Card 4 (seconds between carts): 5000, 15000, ..., 1500000 in gold, then 50 emeralds.
		for (int i = 0; i < 6; i++) Jogo.Comando("click Card_Upgrade4/Gold_Comprar");
		// The six gold levels cost 2,220,000 in all. The total is measured from the gold read
		// before the failed emerald click, so that click must have charged nothing.
		Assert.Equal(ouro - 2220000, G.GetGoldTotal(), 0);
		Assert.Equal(4, Cenas.entregador.segundos);
		G.AddEsmeraldas(50);
		// The seventh level, bought with emeralds, is the last: 50 emeralds become 0, and the
		// card's emerald button is turned off.
		Jogo.Comando("click Card_Upgrade4/Esmeralda_Comprar");
		Assert.Equal(0, G.GetEsmeraldasTotal());
		Assert.Equal(8, Cenas.cards[4].nivelAparente);
		Assert.Equal("Máx.", Cenas.cards[4].vantagemTexto.text);
		Assert.False(Cenas.cards[4].botaoEsmeralda.GetComponent<UnityEngine.UI.Button>().interactable);

		// Other effects: merges per fever (2), magnet (6), automatic release (10).
		Jogo.Comando("click Card_Upgrade2/Gold_Comprar");
		Jogo.Comando("click Card_Upgrade6/Gold_Comprar");
		Jogo.Comando("click Card_Upgrade10/Gold_Comprar");
		Assert.Equal(47, GameController.controllerScript.GetNumeroMergesFever());
		Assert.True(GameController.controllerScript.ima);
		Assert.True(Cenas.entregador.liberacaoAutomatica);

		// After the restart, each card's level and its effect must come back from the save.
		Jogo.Reabrir();
		Host.Run(2);
		Assert.Equal(8, Cenas.cards[4].nivelAparente);
		Assert.Equal(3, Cenas.entregador.segundos);
		Assert.Equal(47, GameController.controllerScript.GetNumeroMergesFever());
		Assert.True(Cenas.entregador.liberacaoAutomatica);
	}

	[Fact]
	public void SegurancaAfastaODuendeUmaPorVezEAcabaSozinha()
	{
		Jogo.SemTutorial();
		// The duende is activated directly instead of waiting for it to appear.
		Cenas.duende.AtivarDuende();
		Host.Run(1);
		Assert.True(Cenas.duende.ativado);
		// Gold is set to exactly 5000 by adding the difference. The zero checked afterwards shows
		// that card 1 and Seguranca0 together took all of it.
		G.AddGold(5000 - G.GetGoldTotal());
		Jogo.Comando("click BotaoUpgrades");
		Jogo.Comando("click Card_Upgrade1/Gold_Comprar");
		Jogo.Comando("click Seguranca0/Comprar");
		Assert.Equal(0, G.GetGoldTotal(), 0);
		Assert.False(Cenas.duende.ativado);
		Assert.True(Cenas.ui.imagemSeguranca.activeSelf);
		Host.Run(2);
		// Two seconds in, the remaining time reads 0h 59min, which means a one-hour guard.
		Assert.StartsWith("0h 59min", Cenas.ui.tempoSegurancaRestante.text);
		Assert.False(Cenas.botaoSegurancaCard.interactable);

		// Only one at a time: a second card takes nothing.
		G.AddEsmeraldas(10);
		// A second card bought while one guard is active charges nothing: the 10 emeralds stay at
		// 10.
		Cenas.seguranca.ComprarSeguranca(1);
		Assert.Equal(10, G.GetEsmeraldasTotal());

		// The hour goes by: the end time is now past.
		Cenas.seguranca.GetHorasSeguranca()[1] = DateTime.Now.AddSeconds(-1);
		// The run of 61 seconds lets the guard's timer see the past end time, turn the guard off,
		// and make the card buyable again.
		Host.Run(61);
		Assert.False(Cenas.seguranca.ativo);
		Assert.False(Cenas.ui.imagemSeguranca.activeSelf);
		Assert.True(Cenas.botaoSegurancaCard.interactable);
	}

	[Fact]
	public void SegurancaVoltarMostraSoOsUpgradesEFecharDeixaOJogoEmINGAME()
	{
		Jogo.SemTutorial();
		Jogo.Comando("click BotaoUpgrades");
		Jogo.Comando("click Card_Upgrade1/Gold_Comprar");
		// Voltar goes back to the upgrade panel with the guard cards hidden. Fechar closes both
		// and must leave the state INGAME, so the upgrades button opens the panel again.
		Jogo.Comando("click Voltar_Seguranca");
		Assert.True(Cenas.lojaUpgrades.painel.activeSelf);
		Assert.False(Cenas.seguranca.canvasCards.activeSelf);

		Jogo.Comando("click Card_Upgrade1/Gold_Comprar");
		Jogo.Comando("click Fechar_Seguranca");
		Assert.False(Cenas.seguranca.canvasCards.activeSelf);
		Assert.Equal(GameStates.INGAME, GameController.controllerScript.GetGameState());
		Jogo.Comando("click BotaoUpgrades");
		Assert.True(Cenas.lojaUpgrades.painel.activeSelf);
	}

	[Fact]
	public void DobrarProducaoDobraOGPSComContagemSobreviveAoReinicioEAcabaSozinha()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(0);
		Host.Run(1);
		double gps = G.GetGPSTotal();
		Jogo.Comando("click BotaoUpgrades");
		// Card 7 opens the production offers. Producao1 clicked with no emeralds shows the
		// no-funds popup.
		Jogo.Comando("click Card_Upgrade7/Gold_Comprar");
		Jogo.Comando("click Producao1");
		Assert.True(Jogo.Popup("PopUpSemGold"));
		Jogo.Comando("click SemGoldOK");

		G.AddEsmeraldas(12);
		Jogo.Comando("click Producao1");
		// Twelve emeralds minus the price leave 2, so Producao1 costs 10.
		Assert.Equal(2, G.GetEsmeraldasTotal());
		Host.Run(2);
		Assert.Equal(2 * gps, G.GetGPSTotal());
		Assert.True(Cenas.ui.dobroX2.activeSelf);
		// Two seconds in, the remaining time reads 1h 59min, which means a two-hour boost.
		Assert.StartsWith("1h 59min", Cenas.dobrarProducao._textoTempoRestante.text);

		Jogo.Reabrir();
		Host.Run(2);
		Assert.True(G.dobroUpgrade);
		Assert.Equal(2 * gps, G.GetGPSTotal());
		Assert.True(Cenas.ui.dobroX2.activeSelf);

		// The two hours go by.
		G.terminoDobraProducao = Cenas.dobrarProducao.terminoDobra = DateTime.Now.AddSeconds(-1);
		Host.Run(3);
		Assert.False(G.dobroUpgrade);
		Assert.Equal(gps, G.GetGPSTotal());
		Assert.False(Cenas.ui.dobroX2.activeSelf);
	}

	[Fact]
	public void TrocarSexoCustaQuinzeEsmeraldasSalvaERecarregaComAsMineiras()
	{
		Jogo.SemTutorial();
		Jogo.Comando("click BotaoUpgrades");
		Jogo.Comando("click Card_Upgrade8/Gold_Comprar");
		// Card 8 asks for confirmation first. With only 14 emeralds, confirming swaps that popup
		// for the no-funds one and leaves the sex unchanged.
		Assert.True(Jogo.Popup("PopUpTrocaSexo"));
		G.AddEsmeraldas(14);
		Jogo.Comando("click TrocaSexoSim");
		Assert.True(Jogo.Popup("PopUpSemGold"));
		Assert.False(Jogo.Popup("PopUpTrocaSexo"));
		Assert.True(G.sexoMasc);

		// One more emerald makes 15, the price. The swap spends all of them and reloads Main with
		// the female character XML path.
		G.AddEsmeraldas(1);
		Jogo.Comando("click SemGoldOK");
		Jogo.Comando("click Card_Upgrade8/Gold_Comprar");
		Host.Run(0.1f);
		Jogo.Comando("click TrocaSexoSim");
		Host.Run(3);
		Assert.Equal("Main", Host.CurrentScene);
		Assert.False(GameGlobals.globalScript.sexoMasc);
		Assert.Equal(0, GameGlobals.globalScript.GetEsmeraldasTotal());
		Assert.EndsWith("_Fem", GameController.controllerScript.caminho_xml_personagem);

		// After the restart, the choice is still there, so it was saved.
		Jogo.Reabrir();
		Host.Run(2);
		Assert.False(GameGlobals.globalScript.sexoMasc);
		Assert.EndsWith("_Fem", GameController.controllerScript.caminho_xml_personagem);
	}
}
