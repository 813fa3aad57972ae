using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	public static GameGlobals globais;

	/// <summary>
	/// GameGlobals, created last: its Start loads the save and needs every other singleton to have
	/// started (Unity's Script Execution Order, a project setting, ran it last). Then the links
	/// between the parts that the inspector held.
	/// </summary>
	static void MainGlobais()
	{
		globais = Obj("GameGlobals").AddComponent<GameGlobals>();
		globais.listaPool = pools;
		globais.tempoMaximo = 1f;
		globais.recriarPrefab = recriarPrefab;
		globais.lojaPerso = lojaPersonagens;
		globais.lojaUpgrade = lojaUpgrades;
		lojaUpgrades.globals = globais;
		foreach (Cards c in cards) c.globalScript = globais;
		ui.botaoSeguranca = botaoSegurancaCard;
	}
}
