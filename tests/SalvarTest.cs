using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs "save and load" and "offline bonus, pause, resume, quit and notifications".</summary>
public class SalvarTest
{
	static int[] Niveis() => GameGlobals.globalScript.listaPool.Take(4).SelectMany(p => p.GetComponentsInChildren<PersonagensBehaviour>())
		.Where(m => m.CompareTag("Personagem")).Select(m => m.level).OrderBy(n => n).ToArray();

	[Fact]
	public void ReabrirRestauraOJogoSalvoSemRepetirMineiros()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(0);
		GameController.controllerScript.EntregaMiner(2);
		GameGlobals.globalScript.AddGold(20000);
		GameGlobals.globalScript.AddEsmeraldas(7);
		// The new-miner reveals end before the shops open.
		Host.Run(10);
		Jogo.Comando("click BotaoContrate");
		Host.Run(1);
		Jogo.Comando("click Gold_Comprar");
		Jogo.Comando("click Fechar_Personagens");
		Jogo.Comando("click BotaoUpgrades");
		Host.Run(1);
		Jogo.Comando("click Card_Upgrade4/Gold_Comprar");
		Jogo.Comando("click Fechar_Upgrades");
		Host.Run(3);
		int[] niveis = Niveis();
		Assert.Equal(new[] { 1, 1, 3 }, niveis);
		double ouro = GameGlobals.globalScript.GetGoldTotal(), gps = GameGlobals.globalScript.GetGPSTotal();
		float preco = GameGlobals.globalScript.GetPrecoGoldPlayer(0);
		double statusOuro = MenuBehaviour.menuScript._statusGold;
		bool[] conquistas = (bool[])AchievementsManager.instance.conquistasCompletas.Clone();
		Jogo.Comando("quit");
		Assert.True(File.Exists(Path.Combine(Jogo.Pasta, "saveFile.GME")) && File.Exists(Path.Combine(Jogo.Pasta, "statusFile.GME")));

		Jogo.Reabrir();
		Host.Run(7);
		Assert.Equal(niveis, Niveis());
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal(), ouro, ouro + 8 * gps);
		Assert.Equal(gps, GameGlobals.globalScript.GetGPSTotal());
		Assert.Equal(7, GameGlobals.globalScript.GetEsmeraldasTotal());
		Assert.Equal(preco, GameGlobals.globalScript.GetPrecoGoldPlayer(0));
		Assert.Equal(1, GameGlobals.globalScript.GetNumeroCompras(0));
		Assert.Equal(1, GameGlobals.globalScript.GetNumeroCompraUpgradesIndice(4));
		Assert.True(MenuBehaviour.menuScript._statusGold >= statusOuro);
		Assert.Equal(conquistas, AchievementsManager.instance.conquistasCompletas);
		Assert.False(GameController.controllerScript.tutorial);
		Assert.False(GameGlobals.globalScript.loading);

		// A save file that cannot be read: Load retries three times, then the game drops it and
		// quits; the next start is a new game with the emeralds the status file keeps.
		File.WriteAllText(Path.Combine(Jogo.Pasta, "saveFile.GME"), "x");
		Jogo.Reabrir();
		Host.Run(1);
		Assert.True(Host.QuitRequested);
		Jogo.Reabrir();
		Host.Run(2);
		Assert.False(Host.QuitRequested);
		Assert.Equal(3000, GameGlobals.globalScript.GetGoldTotal(), 0);
		Assert.Equal(7, GameGlobals.globalScript.GetEsmeraldasTotal());
	}

	[Fact]
	public void PausaAgendaANotificacaoEAVoltaPagaOTempoForaUmaVez()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(2);
		Host.Run(10);
		LocalNotification.Scheduled.Clear();
		// Without upgrade card 0 there are no offline hours: the reminder is the 45-minute one and
		// the time away pays nothing.
		Jogo.Comando("pause");
		Assert.InRange(LocalNotification.Scheduled.Single().DelaySeconds, 45 * 60 - 1, 45 * 60);
		GameGlobals.globalScript.ultimoTempo = DateTime.Now.AddMinutes(-30);
		double semCarta = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Comando("wait 60"); // in the background nothing of the game runs
		Jogo.Comando("resume");
		Host.Run(0.6f);
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal(), semCarta, semCarta + GameGlobals.globalScript.GetGPSTotal());
		// Card 0's first level gives 2 offline hours: the reminder is due 2 h less 6 min later.
		GameGlobals.globalScript.AddGold(5000);
		Cenas.cards[0].ComprarUpgrade();
		LocalNotification.Scheduled.Clear();
		Jogo.Comando("pause");
		Assert.InRange(LocalNotification.Scheduled.Single().DelaySeconds, 2 * 3600 - 361, 2 * 3600 - 360);
		Assert.True(File.Exists(Path.Combine(Jogo.Pasta, "saveFile.GME")));
		// Away for 30 minutes (the time stamped at pause, moved back).
		GameGlobals.globalScript.ultimoTempo = DateTime.Now.AddMinutes(-30);
		double gps = GameGlobals.globalScript.GetGPSTotal();
		double antes = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Comando("resume");
		Host.Run(0.6f);
		Assert.Empty(LocalNotification.Scheduled);
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal(), antes + 1800 * gps, antes + 1802 * gps);
		Assert.True(Cenas.popups.popUpGoldBonus.activeSelf);

		Jogo.Comando("quit");
		// Restarted one hour after the last save: paid once, at the start.
		Jogo.Reabrir();
		GameGlobals.globalScript.ultimoTempo = DateTime.Now.AddHours(-1);
		antes = GameGlobals.globalScript.GetGoldTotal();
		Host.Run(0.6f);
		Host.Run(2);
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal(), antes + 3600 * gps, antes + 3604 * gps);
	}

	[Fact]
	public void BonusComDobroQueAcabouHaMuitoNaoTiraOuro()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(2);
		GameGlobals.globalScript.AddGold(5000);
		Cenas.cards[0].ComprarUpgrade();
		Host.Run(2);
		Jogo.Comando("pause");
		// Away 10 hours (2 are paid), with a 2x boost that ended 5 hours ago.
		GameGlobals.globalScript.dobroUpgrade = true;
		GameGlobals.globalScript.terminoDobraProducao = DateTime.Now.AddHours(-5);
		GameGlobals.globalScript.ultimoTempo = DateTime.Now.AddHours(-10);
		double gps = GameGlobals.globalScript.GetGPSTotal();
		double antes = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Comando("resume");
		Host.Run(0.6f);
		// At least the 2 paid hours at the single rate.
		Assert.True(GameGlobals.globalScript.GetGoldTotal() >= antes + 7200 * gps / 2);
		Assert.DoesNotContain("-", Cenas.popups.textoGoldBonus.text);
	}
}
