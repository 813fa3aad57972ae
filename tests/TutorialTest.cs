/*
 * Scripted commands and simulated time drive the game through its tutorial, and the tests check
 * the step index, popups and game state after each action. The first test plays a new game from
 * the gender choice to the end, reopening partway to confirm the saved step resumes. The second
 * skips the tutorial, merges miners directly, then replays a later tip. Every assert depends on
 * the seconds the host was run beforehand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job "new game and tutorial".</summary>
public class TutorialTest
{
	/// <summary>
	/// Sends one command, then advances the host by segundos (one by default), so whatever it opens
	/// has settled before the next command or assert.
	/// </summary>
	static void Faz(string comando, float segundos = 1)
	{
		Jogo.Comando(comando);
		Host.Run(segundos);
	}

	[Fact]
	public void MineirasRecarregamOMainEOTutorialVaiAteOFimRetomandoOPassoSalvo()
	{
		Jogo.Novo();
		Host.Run(1);
		Assert.True(Cenas.popups.popUpSexo.activeSelf);
		Faz("click SexoFeminino", 2);
		Assert.False(GameGlobals.globalScript.sexoMasc);
		Assert.EndsWith("Fem", GameController.controllerScript.caminho_xml_personagem);
		Faz("tap 3.1 -3", 3);
		Assert.Equal(1, TutorialManager.instance.indiceTutorial);
		Faz("click TutorialOK");
		Faz("click BotaoContrate");
		Faz("click TutorialOK");
		double ouro = GameGlobals.globalScript.GetGoldTotal();
		// Sent without running the host, so the gold is read again before any time passes and
		// mining income cannot blur the 640 price.
		Jogo.Comando("click Gold_Comprar");
		Assert.Equal(ouro - 640, GameGlobals.globalScript.GetGoldTotal());
		Host.Run(1);
		Assert.Equal(5, TutorialManager.instance.indiceTutorial);

		// Restarted at step 5: the tutorial goes back to the merge popup (7), the two miners kept.
		Jogo.Reabrir();
		Host.Run(2);
		Assert.Equal(7, TutorialManager.instance.indiceTutorial);
		Assert.True(Cenas.popups.popUpTutorial.activeSelf);
		Faz("click TutorialOK");
		Transform[] dois = GameGlobals.globalScript.GetTransformMinersTutorial();
		// The two miners the tutorial picked are dragged one onto the other; the six seconds after
		// cover the merge before step 10 is checked.
		Jogo.Arrastar(dois[0].position, dois[1].position);
		Host.Run(6);
		Assert.Equal(10, TutorialManager.instance.indiceTutorial);
		Assert.Equal(1, GameController.controllerScript.GetNumeroMergesFeitos()); // one merge on the power bar
		Faz("click TutorialOK");
		Faz("click BotaoUpgrades");
		Faz("click Card_Upgrade4/Gold_Comprar");
		// The upgrade is not affordable at this point, so the no-gold popup appears and is closed
		// before the nugget tap below.
		Faz("click SemGoldOK", 2);
		Jogo.Tocar(TutorialManager.instance.pepitaTransform.position);
		Host.Run(2);
		Assert.Equal(15, TutorialManager.instance.indiceTutorial);
		Faz("click TutorialOK");
		Faz("click BotaoUpgrades");
		Faz("click Card_Upgrade4/Gold_Comprar");
		Faz("click TutorialOK");
		Faz("click TutorialOK");
		Assert.Equal(18, TutorialManager.instance.indiceTutorial);
		Assert.False(GameController.controllerScript.tutorial);
		Assert.Equal(GameStates.INGAME, GameController.controllerScript.GetGameState());
		Assert.All(UIBehaviour.uiController.partesUI, b => Assert.True(b.interactable));
	}

	[Fact]
	public void UmaDicaDoTutorialMaisTardeNaoParaOsMineirosDeVezNemRepeteAConquista()
	{
		Jogo.SemTutorial();
		for (int i = 0; i < 4; i++) GameController.controllerScript.EntregaMiner(0);
		Host.Run(1);
		PersonagensBehaviour[] uns = GameGlobals.globalScript.listaPool[0].GetComponentsInChildren<PersonagensBehaviour>();
		// Fundir is called directly, so the merge needs no drag input.
		uns[0].Fundir(uns[1].gameObject);
		Host.Run(12); // the reveal, then the "first merge" banner
		Assert.True(AchievementsManager.instance.GetConquistaFeita(1));
		Assert.False(Cenas.popups.conquistaTopo.activeSelf);

		// A later tip (scene 1's, steps 28 and 29) keeps the miners mining while it shows; a
		// merge meanwhile earns nothing new.
		GameController.controllerScript.IniciaTutorial();
		Host.Run(0.5f);
		TutorialManager.instance.ConfirmaTuto(27);
		Host.Run(3);
		uns[2].Fundir(uns[3].gameObject);
		Faz("click TutorialOK", 2);
		Assert.False(GameController.controllerScript.tutorial);
		Assert.False(Cenas.popups.conquistaTopo.activeSelf);
		Transform[] mineiros = GameGlobals.globalScript.listaPool[0].GetComponentsInChildren<PersonagensBehaviour>().Select(m => m.transform).ToArray();
		Vector3[] antes = mineiros.Select(m => m.position).ToArray();
		Host.Run(15);
		// Each miner must have moved, so a single miner left halted by the tip fails the test even
		// if the others walk.
		Assert.All(Enumerable.Range(0, mineiros.Length), i => Assert.NotEqual(antes[i], mineiros[i].position));
	}
}
