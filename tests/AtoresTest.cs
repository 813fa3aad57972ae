using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class AtoresTest
{
	/// <summary>Taps the elf where it walks until it leaves (a miner passing over it takes some taps).</summary>
	static void TocarDuende()
	{
		for (int i = 0; i < 60 && Cenas.duende.duendePlayer.activeSelf; i++)
			Jogo.Tocar(Cenas.duende.duendePlayer.transform.position);
	}

	[Fact]
	public void DuendeDeUmaAgendaNovaVemTiraVintePorCentoEDepoisDeEspantadoNaoVoltaNaMesmaHora()
	{
		Jogo.SemTutorial();
		Cenas.duende.AtivarResetDuende();
		Assert.Contains(Cenas.duende.GetHorasAleatorias(), h => h.Minute != 59);
		GameController.controllerScript.EntregaMiner(0);
		Host.Run(1);
		double gps = GameGlobals.globalScript.GetGPSTotal();
		// A fresh schedule (index 0, nothing killed) whose first elf is due in 5 minutes.
		DateTime agora = DateTime.Now;
		Cenas.duende.SetHorasAleatorias(new[] { agora.AddMinutes(5), agora.AddHours(6), agora.AddHours(12), agora.AddHours(18) });
		Cenas.duende.SetMatouBool(new bool[4]);
		Cenas.duende.SetIndiceDuende(0);
		// Coming back to the game runs the offline check, which starts the elf's 60 s polling.
		Jogo.Comando("pause");
		Jogo.Comando("resume");
		Host.Run(2);
		Assert.True(Cenas.duende.duendePlayer.activeSelf);
		Assert.Equal(gps * 0.8, GameGlobals.globalScript.GetGPSTotal(), 6);
		int vistos = MenuBehaviour.menuScript._statusDuende;

		TocarDuende();
		Host.Run(1);
		Assert.False(Cenas.duende.duendePlayer.activeSelf);
		Assert.Equal(gps, GameGlobals.globalScript.GetGPSTotal(), 6);
		Assert.True(Cenas.duende.GetMatouBool()[0]);

		Host.Run(125);
		Assert.False(Cenas.duende.duendePlayer.activeSelf);
		Assert.Equal(vistos, MenuBehaviour.menuScript._statusDuende);
	}

	[Fact]
	public void DuendeDescontaDoBonusOfflineDepoisDeUmDiaFora()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(0);
		// The first level of the offline-hours card, bought with the gold it costs.
		GameGlobals.globalScript.AddGold(5000);
		Cenas.cards[0].ComprarUpgrade();
		Host.Run(2);
		double gps = GameGlobals.globalScript.GetGPSTotal();
		float horas = Loja_Upgrades.upgradeScript.GetHorasPermitidas();
		Assert.True(horas > 1);
		Jogo.Comando("pause");
		// Away 25 h; an elf came 1 h after leaving, inside the paid hours.
		DateTime saiu = DateTime.Now.AddHours(-25);
		GameGlobals.globalScript.ultimoTempo = saiu;
		Cenas.duende.SetHorasAleatorias(new[] { saiu.AddHours(1), saiu.AddHours(7), saiu.AddHours(13), saiu.AddHours(19) });
		Cenas.duende.SetIndiceDuende(0);
		double antes = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Comando("resume");
		Host.Run(0.6f);
		double pago = horas * 3600 * gps - (horas - 1) * 3600 * gps * 0.2;
		Assert.Equal(antes + pago, GameGlobals.globalScript.GetGoldTotal(), 0);
	}

	[Fact]
	public void EsmeraldaEPepitaVemNaHoraPagamEUmNovoDiaEAgendadoQuandoOAtualAcaba()
	{
		Jogo.SemTutorial();
		DateTime agora = DateTime.Now;
		DateTime inicio = agora.AddHours(-24).AddSeconds(8); // the day ends in 8 s
		Cenas.props.SetHorasEsmeralda(Jogo.Agenda(6, inicio, agora.AddMilliseconds(300)), inicio);
		Cenas.props.SetHorasPepitas(Jogo.Agenda(12, inicio, agora.AddMilliseconds(300)), inicio);
		Thread.Sleep(400);
		Host.Run(21);
		Assert.True(Cenas.props.esmeraldaPrefab.activeInHierarchy);
		Assert.True(Cenas.props.pepitaPrefab.activeInHierarchy);

		int esmeraldas = GameGlobals.globalScript.GetEsmeraldasTotal();
		Jogo.Tocar(Cenas.props.esmeraldaPrefab.transform.position);
		Assert.Equal(esmeraldas + 1, GameGlobals.globalScript.GetEsmeraldasTotal());
		Assert.False(Cenas.props.esmeraldaPrefab.activeInHierarchy);
		double ouro = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Tocar(Cenas.props.pepitaPrefab.transform.position);
		Assert.Equal(ouro + 5000, GameGlobals.globalScript.GetGoldTotal(), 0);
		Assert.False(Cenas.props.pepitaPrefab.activeInHierarchy);

		// The day's last slot is gone; the checks go on until the day ends, then draw a new day.
		Host.Run(21);
		while (DateTime.Now < inicio.AddHours(24)) Thread.Sleep(100);
		Host.Run(21);
		Assert.True(Cenas.props.GetHoraRelativaEsmeralda() > inicio);
		Assert.True(Cenas.props.GetHoraRelativaPepita() > inicio);
		Assert.Equal(6, Cenas.props.GetHorasEsmeralda().Length);
		Assert.Equal(12, Cenas.props.GetHorasPepitas().Length);
	}
}
