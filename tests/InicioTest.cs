using UnityEngine;
using Xunit;

/// <summary>Jobs "start" and "idle income and the HUD".</summary>
public class InicioTest
{
	[Fact]
	public void LoaderMostraDicasEAbreOMainComOOuroDeUmJogoNovo()
	{
		Jogo.Novo("Loader");
		Host.Run(8);
		Assert.Equal("Loader", Host.CurrentScene);
		Assert.EndsWith("...", Object.FindObjectOfType<Loader>().textoLoading.text);
		Host.Run(6);
		Assert.Equal("Main", Host.CurrentScene);
		Assert.Equal(3000, GameGlobals.globalScript.GetGoldTotal());
		Assert.Equal(" 3,000.0", Cenas.ui.texto_Gold.text);
	}

	[Fact]
	public void MineirosEntreguesSomamSeuGPSAoOuroACadaSegundo()
	{
		Jogo.Novo();
		Host.Run(3);
		GameController.controllerScript.EntregaMiner(0);
		GameController.controllerScript.EntregaMiner(2);
		Host.Run(1);
		// Levels 1 and 3 make 1 and 6 gold a second (the character XML).
		Assert.Equal(7, GameGlobals.globalScript.GetGPSTotal());
		double antes = GameGlobals.globalScript.GetGoldTotal();
		Host.Run(3);
		Assert.Equal(antes + 21, GameGlobals.globalScript.GetGoldTotal());
		Assert.Equal(" 7.0  Ouros/seg.", Cenas.ui.texto_GPS.text);
		// A second is 30 frames however long the game runs.
		Host.Run(1000);
		Assert.InRange(GameGlobals.globalScript.GetGoldTotal(), antes + 7014, antes + 7021);
	}

	[Fact]
	public void CameraFicaEm2Por3ComFaixasEOLayoutDesseAspectoSeMantem()
	{
		Jogo.Novo();
		// UITESTE2 letterboxes the 720x1280 screen to 2:3; UITEST then reads 2:3 and keeps the layout.
		Assert.Equal(2f / 3f, Camera.main.aspect, 3);
		Assert.Equal(0.078f, Camera.main.rect.y, 3);
		Assert.Equal(1f, Cenas.gc.cenariosTransform.localScale.x);
	}
}
