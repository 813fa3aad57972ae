using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Jobs "scene unlock and navigation", "the tap streak", "power fever" and "the magnet".</summary>
public class CenariosTest
{
	static PersonagensBehaviour[] Mineiros(int cenario, int level) =>
		Cenas.pools[cenario].GetComponentsInChildren<PersonagensBehaviour>()
			.Where(m => m.CompareTag("Personagem") && m.GetLevel() == level).ToArray();

	[Fact]
	public void FusaoNoLevel7AbreOCenario1EAsSetasEOTopoNavegam()
	{
		Jogo.SemTutorial();
		GameController gc = Cenas.gc;
		// A player who has already met levels 1 to 6 (the save holds levelNewPlayer).
		gc.levelNewPlayer = 6;
		gc.EntregaMiner(0);
		gc.EntregaMiner(5);
		gc.EntregaMiner(5);
		Host.Run(1);
		PersonagensBehaviour[] seis = Mineiros(0, 6);
		Jogo.Arrastar(seis[0].transform.position, seis[1].transform.position);
		// The merged miner walks down and arrives in scene 1's view, which has slid up meanwhile.
		for (int f = 0; f < 360 && Mineiros(1, 7).Length == 0; f++) Host.Frame();
		Assert.InRange(Mineiros(1, 7).Single().transform.localPosition.y, -6.4f, 6.4f);
		Host.Run(6);
		Assert.Single(Mineiros(1, 7));
		Assert.Equal(1, gc.GetCenarioAtual());
		// The walk down ends with the tutorial's tip on the new scene.
		Assert.Contains("novo cenário", Cenas.popups.textoTutorial.text);
		Jogo.Comando("click TutorialOK");
		Assert.True(Cenas.ui.setaCima.activeSelf);
		Assert.False(Cenas.ui.setaBaixo.activeSelf);
		// GPS counts the miners of both scenes: level 1 makes 1, level 7 the XML's value.
		double gps7 = PersonagensContainer.CarregarPersonagem(gc.GetCaminhoXml()).listaPersonagens[6].GPS;
		Assert.Equal(1 + gps7, GameGlobals.globalScript.GetGPSTotal());

		Jogo.Comando("click SetaCima");
		Host.Run(2);
		Assert.Equal(0, gc.GetCenarioAtual());
		Assert.True(Cenas.ui.setaBaixo.activeSelf);
		Assert.False(Cenas.ui.setaCima.activeSelf);
		Jogo.Comando("click SetaBaixo");
		Host.Run(2);
		Assert.Equal(1, gc.GetCenarioAtual());
		Jogo.Comando("click BotaoTopo");
		// A scene move asked for during the jump (as UIBehaviour asks for a newly allowed scene) is refused.
		gc.MudaCenario(true);
		Host.Run(2);
		Assert.Equal(0, gc.GetCenarioAtual());
		Assert.True(Cenas.cenarios[0].activeSelf);
		Assert.False(Cenas.cenarios[1].activeSelf);
		Assert.Equal(0f, gc.cenariosTransform.localPosition.y, 2);
	}

	static void Toca(Component c) => Jogo.Tocar(c.transform.position);

	/// <summary>The nuggets on screen but the day's one.</summary>
	static GameObject[] Pepitas() => Host.Objects.Where(g => g.activeInHierarchy && g.CompareTag("PepitaProps") && g != Cenas.props.pepitaPrefab).ToArray();

	[Fact]
	public void VinteEUmToquesNoMesmoMineiroDaoUmaPepitaDeMilEOutroMineiroZeraASequencia()
	{
		Jogo.SemTutorial();
		Cenas.gc.EntregaMiner(0);
		Cenas.gc.EntregaMiner(0);
		// The day's nugget is on screen too.
		DateTime agora = DateTime.Now;
		Cenas.props.SetHorasPepitas(Jogo.Agenda(12, agora.AddHours(-20), agora.AddMilliseconds(300)), agora.AddHours(-20));
		Thread.Sleep(400);
		Host.Run(21);
		Assert.True(Cenas.props.pepitaPrefab.activeInHierarchy);
		PersonagensBehaviour[] m = Mineiros(0, 1);
		// 20 taps on one miner, one on another: the streak starts over and 21 more give no nugget yet.
		for (int i = 0; i < 20; i++) Toca(m[0]);
		Toca(m[1]);
		for (int i = 0; i < 20; i++) Toca(m[0]);
		Assert.Empty(Pepitas());
		Toca(m[0]);
		GameObject pepita = Assert.Single(Pepitas());
		Assert.Equal(1f, Mathf.Abs(pepita.transform.position.x - m[0].transform.position.x), 1);
		Assert.Equal(Cenas.props.pepitaPrefab.transform.lossyScale, pepita.transform.lossyScale);

		double antes = GameGlobals.globalScript.GetGoldTotal();
		Toca(pepita.transform);
		Host.Run(0.1f);
		Assert.Empty(Pepitas());
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal() - antes, 1000, 1002);
		Assert.True(Cenas.props.pepitaPrefab.activeInHierarchy);
	}

	[Fact]
	public void CinquentaFusoesDaoPowerFeverComGPSDobradoChuvaEBarraQueEsvazia()
	{
		Jogo.SemTutorial();
		GameController gc = Cenas.gc;
		gc.EntregaMiner(0);
		Host.Run(1);
		Assert.Equal(" 1.0  Ouros/seg.", Cenas.ui.texto_GPS.text);
		for (int i = 0; i < 50; i++) gc.AddNumeroMergesFeitos(1);
		Host.Run(1);
		// The HUD shows the doubled income (GetGPSTotal gives the base one while doubled).
		Assert.Equal(" 2.0  Ouros/seg.", Cenas.ui.texto_GPS.text);
		Assert.True(gc.pepitaPoolFeverGB.activeSelf);
		Assert.InRange(Cenas.ui.PowerBar.fillAmount, 0.5f, 0.99f);
		// The shower goes round its ring of 90 nuggets and on.
		Host.Run(3);
		Assert.InRange(PepitaPoolFever.instance.indicePepita, 1, 89);
		// A merge during fever does not count for the next one.
		gc.AddNumeroMergesFeitos(1);
		Host.Run(gc.tempoPowerFever);
		Assert.Equal(" 1.0  Ouros/seg.", Cenas.ui.texto_GPS.text);
		Assert.Equal(0f, Cenas.ui.PowerBar.fillAmount);
		Assert.False(gc.movendoPowerBar);
		Host.Run(2);
		Assert.False(gc.pepitaPoolFeverGB.activeSelf);
		gc.AddNumeroMergesFeitos(1);
		Assert.Equal(0.02f, Cenas.ui.PowerBar.fillAmount, 3);
	}

	[Fact]
	public void OImaCompradoFundeDoisMineirosACadaVantagemImaEOBotaoODesliga()
	{
		Jogo.SemTutorial();
		GameController gc = Cenas.gc;
		gc.EntregaMiner(0);
		gc.EntregaMiner(0);
		GameGlobals.globalScript.AddGold(1e9);
		Jogo.Comando("click BotaoUpgrades");
		Cenas.cards[6].ComprarUpgrade();
		Jogo.Comando("click BotaoUpgrades");
		Assert.True(Cenas.ui.imagemIma.activeSelf);
		Assert.True(gc.imaAtivo);
		int uns = Mineiros(0, 1).Length;
		Host.Run(gc.vantagemIma - 2);
		Assert.Equal(uns, Mineiros(0, 1).Length);
		Host.Run(6);
		Assert.Equal(uns - 2, Mineiros(0, 1).Length);
		Assert.Single(Mineiros(0, 2));

		Host.Run(6); // the new-miner reveal
		Jogo.Comando("click BotaoIma");
		Assert.False(gc.imaAtivo);
		Assert.True(Cenas.ui.imagemIma.transform.Find("ImaDesligado").gameObject.activeSelf);
		gc.EntregaMiner(1);
		Host.Run(gc.vantagemIma + 5);
		Assert.Equal(2, Mineiros(0, 2).Length);
	}

	[Fact]
	public void ImaDesligaNoCenario4EVoltaAoSairPelaSetaOuPeloTopo()
	{
		Jogo.SemTutorial();
		GameController gc = Cenas.gc;
		GameGlobals.globalScript.AddGold(1e9);
		Cenas.cards[6].ComprarUpgrade();
		// A player past the god (the save holds levelNewPlayer 25) may go down to scene 4. Closing a
		// shop shows the arrows, and the first time moves to scene 1 by itself.
		gc.levelNewPlayer = 25;
		Jogo.Comando("click BotaoContrate");
		Jogo.Comando("click BotaoContrate");
		Host.Run(2);
		for (int i = 0; i < 3; i++) { Jogo.Comando("click SetaBaixo"); Host.Run(2); }
		Assert.Equal(4, gc.GetCenarioAtual());
		Assert.False(gc.imaAtivo);
		Jogo.Comando("click SetaCima");
		Host.Run(2);
		Assert.True(gc.imaAtivo);
		Jogo.Comando("click SetaBaixo");
		Host.Run(2);
		Assert.False(gc.imaAtivo);

		Jogo.Comando("click BotaoTopo");
		Host.Run(2);
		Assert.Equal(0, gc.GetCenarioAtual());
		Assert.True(gc.imaAtivo);
		gc.EntregaMiner(0);
		gc.EntregaMiner(0);
		Host.Run(gc.vantagemIma + 5);
		Assert.Empty(Mineiros(0, 1));
	}
}
