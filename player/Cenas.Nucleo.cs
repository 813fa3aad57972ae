using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	/// <summary>
	/// SaveLoad, GameController with ScreenClass, the five scenes with their pools, the miner
	/// prefab, and the UI roots. The scenes are stacked downward under "Cenarios".
	/// </summary>
	static void MainNucleo()
	{
		hud = Ui("HUD", canvas).transform;
		popupsRaiz = Ui("PopUps", canvas).transform;
		Obj("SaveLoad").AddComponent<SaveLoad>();

		GameObject controlador = Obj("GameController");
		gc = controlador.AddComponent<GameController>();
		ScreenClass tela = controlador.AddComponent<ScreenClass>();
		// Margins of the play area (the scene held them): miners keep clear of the HUD at the top
		// and the cart rail on the right.
		tela.contagemX = 3f;
		tela.contagemY = 6f;
		gc.tempoMinMineracao = 2f;
		gc.tempoMaxMineracao = 5f;
		gc.tempoLimite = 0.15f;

		GameObject raiz = Obj("Cenarios", null, 0, 0);
		raiz.transform.localPosition = new Vector3(0, 0, 1);
		gc.cenariosTransform = raiz.transform;
		for (int i = 0; i < 5; i++)
		{
			cenarios[i] = Obj("Cenario" + i, raiz.transform, 0, -gc.cenariosEspaco * i, i == 0);
			cenarios[i].AddComponent<SpriteRenderer>().sprite = Arte("Fundo" + i);
			pools[i] = Obj(i < 4 ? "Pool" + i : "PoolGods", cenarios[i].transform);
			if (i < 4)
			{
				pools[i].tag = "MineirosPool";
				pools[i].AddComponent<MineirosPool>();
			}
		}
		// The city of scene 4 has its own Animator (GameController sets its parameters).
		cenarios[4].AddComponent<Animator>();
		gc.cenariosGB = cenarios;
		// A miner walking down to the next scene walks under transicao, which slides with the
		// scenes (at the world origin when scene 0 is in view).
		gc.transicao = Obj("Transicao", raiz.transform);
		gc.deadMiners = Obj("DeadMiners").transform;

		GameObject mineiro = Prefab(Obj("Mineiro"));
		mineiro.tag = "Personagem";
		mineiro.layer = 8;
		mineiro.AddComponent<SpriteRenderer>();
		mineiro.AddComponent<Animator>();
		Som(mineiro, "Mineiro");
		Caixa(mineiro, 0.8f, 1.2f);
		mineiro.AddComponent<Rigidbody2D>().isKinematic = true;
		mineiro.AddComponent<PersonagensBehaviour>();
		gc.playerPrefab = mineiro;
	}
}
