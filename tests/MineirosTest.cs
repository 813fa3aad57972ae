using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs "delivery carts", "drag and merge" and "the new-miner reveal".</summary>
public class MineirosTest
{
	/// <summary>The active miners of a scene's pool.</summary>
	static PersonagensBehaviour[] Mineiros(int cena = 0) => Cenas.pools[cena].GetComponentsInChildren<PersonagensBehaviour>();

	static void Arrastar(PersonagensBehaviour de, PersonagensBehaviour para) => Jogo.Arrastar(de.transform.position, para.transform.position);

	[Fact]
	public void CarrinhoChegaACada10sSoltaUmMineiroNaCena0EAFilaVoltaAoReiniciar()
	{
		Jogo.SemTutorial();
		EntregadorMiner e = Cenas.entregador;
		e.maiorLevel = 5; // carts of every level (upgrade card 9)
		e.ComecaCarroContagem(); // as the tutorial's card purchase (step 15) does
		int fila = e.listaAtivos.Count;
		Host.Run(10.5f);
		Assert.Equal(fila + 1, e.listaAtivos.Count);

		int nivel = e.indices[0] + 1;
		int mineiros = Mineiros().Length;
		Jogo.Comando("tap 3.1 -3");
		Host.Run(3);
		Assert.Equal(fila, e.listaAtivos.Count);
		PersonagensBehaviour novo = Mineiros().Last();
		Assert.Equal(mineiros + 1, Mineiros().Length);
		Assert.Equal(nivel, novo.level);

		// At most nine carts wait; then the HUD cart shakes.
		Host.Run(90);
		Assert.Equal(9, e.listaAtivos.Count);
		Assert.NotEqual(Vector3.zero, Cenas.ui.spriteCarrinho.transform.localPosition);

		// The automatic release (upgrade card 10) comes due while a tapped cart's queue still slides:
		// the queue ends two slots down.
		float fila0 = e.allCars.localPosition.y;
		e.liberacaoAutomatica = true;
		e.contador = e.segundosLiberacao;
		Jogo.Comando("tap 3.1 -3");
		Host.Run(3);
		Assert.Equal(7, e.listaAtivos.Count);
		Assert.Equal(fila0 - 2 * e.espacamento, e.allCars.localPosition.y, 0.2f);
		e.liberacaoAutomatica = false;
		Host.Run(25);

		// With pool 0 full a tap shows "no space" and releases nothing.
		while (GameGlobals.globalScript.GetPlayersInPool(0) < GameGlobals.globalScript.GetNumeroPlayerPorPool())
			GameController.controllerScript.EntregaMiner(0);
		Host.Run(1);
		Jogo.Comando("tap 3.1 -3");
		Assert.True(Jogo.Popup("PopUpSemEspaco"));
		Assert.Equal(9, e.listaAtivos.Count);

		int[] indices = (int[])e.indices.Clone();
		SaveLoad.saveLoadScript.Save();
		Jogo.Reabrir();
		Host.Run(1);
		Assert.Equal(9, Cenas.entregador.listaAtivos.Count);
		Assert.Equal(indices, Cenas.entregador.indices);
		for (int i = 0; i < 9; i++)
			Assert.StartsWith("CarrinhoMasc" + indices[i], Cenas.entregador.listaAtivos[i].name);
	}

	[Fact]
	public void ArrastarSobreUmDoMesmoNivelFundeEOOutroVoltaNaProximaEntrega()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(0);
		GameController.controllerScript.EntregaMiner(0);
		GameController.controllerScript.EntregaMiner(2);
		Host.Run(7); // the level-3 reveal
		PersonagensBehaviour[] m = Mineiros();
		// a is a level-1 miner at rest (mining, not walking), b the other one.
		System.Func<PersonagensBehaviour, bool> parado = x => x.level == 1 && !x.GetComponent<Animator>().GetBool("Andar");
		for (int i = 0; i < 300 && !m.Any(parado); i++) Host.Frame();
		PersonagensBehaviour a = m.First(parado);
		PersonagensBehaviour b = m.First(x => x.level == 1 && x != a), c = m.First(x => x.level == 3);

		// A short tap does not move a miner.
		Vector3 antes = a.transform.position;
		Jogo.Tocar(antes);
		Assert.Equal(antes, a.transform.position);

		int merges = MenuBehaviour.menuScript._statusMerge;
		double gps = GameGlobals.globalScript.GetGPSTotal();
		Arrastar(b, a);
		Host.Run(1);
		Assert.Equal(new[] { 2, 3 }, Mineiros().Select(x => x.level).OrderBy(x => x));
		Assert.Equal(Cenas.gc.deadMiners, a.transform.parent);
		Assert.False(a.gameObject.activeSelf);
		Assert.Equal(gps - 2 + 2.5, GameGlobals.globalScript.GetGPSTotal());
		Assert.Equal(merges + 1, MenuBehaviour.menuScript._statusMerge);
		Assert.Equal(1f / 50, Cenas.ui.PowerBar.fillAmount, 3);

		// A drop onto a miner of another level merges nothing.
		Arrastar(c, b);
		Assert.Equal(new[] { 2, 3 }, Mineiros().Select(x => x.level).OrderBy(x => x));

		// The next cart's miner is the parked one.
		Cenas.entregador.ComecaCarroContagem(); // as the tutorial's card purchase (step 15) does
		Host.Run(10.5f);
		Jogo.Comando("tap 3.1 -3");
		Host.Run(1);
		Assert.True(a.gameObject.activeSelf);
		Assert.Equal(Cenas.pools[0].transform, a.transform.parent);
		Assert.Equal(1, a.level);
	}

	[Fact]
	public void PrimeiraFusaoDeUmNivelNovoMostraARevelacaoQuePagaMeioGPSPorToque()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(0);
		GameController.controllerScript.EntregaMiner(0);
		Host.Run(2);
		Assert.Equal(1, GameController.controllerScript.GetLevelNewPlayer());
		Arrastar(Mineiros()[0], Mineiros()[1]);
		Host.Run(1);
		Assert.True(Cenas.ui.novoMiner.activeSelf);
		Assert.Equal(GameStates.NOVO_PERSONAGEM, GameController.controllerScript.GetGameState());
		Assert.Equal(2, GameController.controllerScript.GetLevelNewPlayer());

		// Level 2 makes 2.5 gold a second: each tap pays 1.25.
		double ouro = GameGlobals.globalScript.GetGoldTotal();
		Jogo.Comando("tap 0 0");
		Assert.Equal(ouro + 1.25, GameGlobals.globalScript.GetGoldTotal());
		Host.Run(Cenas.ui.tempoNovoMiner);
		Assert.False(Cenas.ui.novoMiner.activeSelf);
		Assert.Equal(GameStates.INGAME, GameController.controllerScript.GetGameState());

		// From level 6 on the reveal also adds a miner-shop card (the level 5 below it).
		GameController.controllerScript.SetLevelNewPlayer(5);
		GameController.controllerScript.EntregaMiner(4);
		GameController.controllerScript.EntregaMiner(4);
		Host.Run(2);
		Arrastar(Mineiros().First(x => x.level == 5), Mineiros().Last(x => x.level == 5));
		Assert.True(Cenas.ui.novoMiner.activeSelf);
		Assert.Equal(2, Cenas.lojaPersonagens.allCardsPai.childCount);
		Assert.EndsWith("2", Cenas.lojaPersonagens.allCardsPai.GetChild(1).Find("Nome").GetComponent<UnityEngine.UI.Text>().text);
	}
}
