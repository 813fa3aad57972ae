using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs "gods" and "recreating the universe".</summary>
public class DeusesTest
{
	static PersonagensBehaviour[] Level24() =>
		Cenas.pools[3].GetComponentsInChildren<PersonagensBehaviour>(true)
			.Where(m => m.CompareTag("Personagem") && m.GetLevel() == 24).ToArray();

	static GodsBehaviour Deus() => Cenas.pools[4].GetComponentsInChildren<GodsBehaviour>(true).SingleOrDefault();

	/// <summary>A save holding n level-24 miners (in scene 3) of a player who has met every level;
	/// the game is reopened on it and the player goes down to scene 3.</summary>
	static void Mineiros24(int n)
	{
		Cenas.gc.SetLevelNewPlayer(24);
		for (int i = 0; i < n; i++) Cenas.gc.EntregaMiner(23);
		Host.Run(1);
		SaveLoad.saveLoadScript.Save();
		Jogo.Reabrir();
		Host.Run(3);
		for (int i = 0; i < 4 && Cenas.gc.GetCenarioAtual() < 3; i++) { Jogo.Comando("click SetaBaixo"); Host.Run(2); }
		Assert.Equal(3, Cenas.gc.GetCenarioAtual());
	}

	static void Fundir()
	{
		PersonagensBehaviour[] m = Level24();
		m[0].Fundir(m[1].gameObject);
		Host.Run(4);
	}

	[Fact]
	public void DoisLevel24TrazemODeusQueSobeDeLevelSomaGPSEVoltaAoReiniciar()
	{
		Jogo.SemTutorial();
		Mineiros24(8);
		double gps24 = PersonagensContainer.CarregarPersonagem(Cenas.gc.GetCaminhoXml()).listaPersonagens[23].GPS;
		int[] contados = (int[])MenuBehaviour.menuScript._statusNumeroMiners.Clone();

		Fundir();
		Assert.Equal(contados, MenuBehaviour.menuScript._statusNumeroMiners); // a god is no miner
		GodsBehaviour deus = Deus();
		Assert.True(Cenas.gc.temGod);
		Assert.Equal(1, deus.levelAtual);
		Assert.NotEqual(4, deus.indice); // before any recreation the last god is never chosen
		Assert.True(AchievementsManager.instance.GetConquistaFeita(3));
		Assert.Equal(4, Cenas.gc.GetCenarioAtual()); // the new scene opens by itself
		Assert.Equal(6 * gps24 + deus.GPS * 1.5, GameGlobals.globalScript.GetGPSTotal(), 3);

		Fundir();
		Fundir();
		Assert.Equal(3, deus.levelAtual);
		Assert.Equal(new[] { Cenas.ui.bolaAcesa, Cenas.ui.bolaAcesa, Cenas.ui.bolaApagada }, Cenas.ui.bolasGod.Select(b => b.sprite));
		Assert.False(Cenas.ui.recriarUniversoIcone.activeSelf);

		Fundir();
		Assert.Equal(4, deus.levelAtual);
		Assert.All(Cenas.ui.bolasGod, b => Assert.Equal(Cenas.ui.bolaAcesa, b.sprite));
		Assert.True(Cenas.ui.recriarUniversoIcone.activeSelf);
		Assert.Equal("Level: 3", Cenas.ui.levelsGod.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(deus.GPS * 1.5 * 4, GameGlobals.globalScript.GetGPSTotal(), 3);

		int indice = deus.indice;
		Jogo.Reabrir();
		Host.Run(3);
		GodsBehaviour volta = Deus();
		Assert.Equal(indice, volta.indice);
		Assert.Equal(4, volta.levelAtual);
		Assert.Equal(volta.GPS * 1.5 * 4, GameGlobals.globalScript.GetGPSTotal(), 3);
		Assert.All(Cenas.ui.bolasGod, b => Assert.Equal(Cenas.ui.bolaAcesa, b.sprite));
	}

	[Fact]
	public void RecriarOUniversoGuardaEsmeraldasSexoEEstatisticasSoma01GPSEOProximoDeusENovo()
	{
		Jogo.SemTutorial();
		GameGlobals.globalScript.AddEsmeraldas(7);
		Mineiros24(8);
		for (int i = 0; i < 4; i++) Fundir();
		int antigo = Deus().indice;
		Assert.Equal(4, Cenas.gc.GetCenarioAtual());

		Jogo.Comando("click RecriarUniverso");
		Host.Run(1);
		Assert.True(Cenas.popupsRaiz.Find("PopUpRecriarUniverso").gameObject.activeSelf);
		Jogo.Comando("click RecriarSim");
		Assert.Equal(1, MenuBehaviour.menuScript._statusRecriado);
		Assert.False(File.Exists(Path.Combine(Jogo.Pasta, "saveFile.GME")));
		RecriarManager r = RecriarManager.instance;
		Assert.True(r.GetComponent<AudioSource>().isPlaying); // the music over a white fade
		Host.Run(1);
		Assert.InRange(r.fadeBranco.color.a, 0.4f, 0.6f);
		GameController antes = Cenas.gc;
		Host.Run(2);
		Assert.NotSame(antes, GameController.controllerScript); // "Main" loaded again
		Host.Run(8);
		Assert.True(RecriarManager.instance == null);
		// The new game's save, made once it has loaded, is kept.
		Assert.True(File.Exists(Path.Combine(Jogo.Pasta, "saveFile.GME")));

		Assert.False(GameController.controllerScript.temGod);
		Assert.Equal(7, GameGlobals.globalScript.GetEsmeraldasTotal());
		Assert.True(GameGlobals.globalScript.sexoMasc);
		Assert.False(GameController.controllerScript.tutorial);
		Assert.Equal(1, MenuBehaviour.menuScript._statusRecriado);
		Assert.True(AchievementsManager.instance.GetConquistaFeita(14));
		Assert.Equal(0.1, GameGlobals.globalScript.GetGPSTotal(), 5);

		Mineiros24(2);
		Fundir();
		Assert.NotEqual(antigo, Deus().indice);

		// A track shorter than the fade and the load: the new universe still comes.
		GameGlobals.globalScript.recriarPrefab.GetComponent<RecriarManager>().tempoMusica = 1f;
		GameGlobals.globalScript.RecriarUniverso();
		antes = GameController.controllerScript;
		Host.Run(4);
		Assert.NotSame(antes, GameController.controllerScript);
	}
}
