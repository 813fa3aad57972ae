using System;
using System.Linq;
using ChartboostSDK;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

/// <summary>Videos, the gem shop, remove ads, the banner ad and the connection check.</summary>
public class AnunciosTest
{
	static void LimpaRegistros()
	{
		Advertisement.Available = true;
		Advertisement.Result = ShowResult.Finished;
		Advertisement.Shown.Clear();
		Vungle.Available = true;
		Vungle.Completed = true;
		Vungle.Shown.Clear();
		AdColony.Available = true;
		ADCAdManager.Shown.Clear();
		StoreInventory.Requested.Clear();
		Chartboost.Shown.Clear();
	}

	[Fact]
	public void VideoDeMineiroEntregaOMineiroEMostraBoa()
	{
		Jogo.SemTutorial();
		// At level 6 (two miner cards) the shop's first opening draws card 0, which gets no offer;
		// a later opening, with an offer due, puts one on a card.
		Cenas.gc.levelNewPlayer = 6;
		SaveLoad.saveLoadScript.Save();
		Jogo.Reabrir();
		Host.Run(2);
		LimpaRegistros();
		PlayVideoZoneButton.adScript.horasAds = new[] { DateTime.Now };
		bool oferta = false;
		for (int i = 0; i < 6 && !oferta; i++)
		{
			Jogo.Comando("click BotaoContrate");
			oferta = Cenas.lojaPersonagens.todosCards.Any(c => c != null && c.transform.Find("Ads").gameObject.activeSelf);
			Jogo.Comando("click Fechar_Personagens");
		}
		Assert.True(oferta);
		int antes = Cenas.globais.GetPlayersInPool(0);

		// The listener of a card's "Ads" button (Loja_Personagens.AdCompraPlayer) for miner 0.
		Cenas.lojaPersonagens.AdCompraPlayer(0);
		Host.Run(2);

		Assert.Equal(new[] { "mineirosAds" }, Advertisement.Shown);
		Assert.Equal(antes + 1, Cenas.globais.GetPlayersInPool(0));
		Assert.True(Cenas.popups.popUpBoa.activeSelf);
		Assert.Equal(1, PlayVideoZoneButton.adScript.vezesAssistidasMineiros);

		// Without Unity Ads the video comes from Vungle, and without Vungle from AdColony.
		Advertisement.Available = false;
		Cenas.lojaPersonagens.AdCompraPlayer(0);
		Host.Run(2);
		Assert.Single(Vungle.Shown);
		Assert.Equal(antes + 2, Cenas.globais.GetPlayersInPool(0));
		Vungle.Available = false;
		Cenas.lojaPersonagens.AdCompraPlayer(0);
		Host.Run(1);
		Assert.Equal(new[] { "VideoContratacao" }, ADCAdManager.Shown);

		// The hour's fifth video: the offer kept for the shop's next opening goes away with it.
		LimpaRegistros();
		PlayVideoZoneButton.adScript.vezesAssistidasMineiros = 4;
		PlayVideoZoneButton.adScript.comecoHoraAd = DateTime.Now.AddMinutes(-59.5);
		PlayVideoZoneButton.adScript.CalculoPodeAssistir();
		Cenas.lojaPersonagens.indiceAd = 1;
		Cenas.lojaPersonagens.AdCompraPlayer(0);
		Host.Run(1);
		Assert.False(PlayVideoZoneButton.adScript.podeAssistir);
		Assert.Equal(-1, Cenas.lojaPersonagens.indiceAd);
	}

	[Fact]
	public void VideoDeEsmeraldaDaUmaEEsperaTresHorasMesmoAposReiniciar()
	{
		Jogo.SemTutorial();
		LimpaRegistros();
		Cenas.gc.AbreLojaShop();
		Jogo.Comando("click Ad_Esmeralda");
		Host.Run(2);

		Assert.Equal(1, Cenas.globais.GetEsmeraldasTotal());
		Assert.Equal("Ad Esmeralda", Analytics.Events.Last());
		Assert.False(Cenas.lojaShop.botaoAdEsmeralda.interactable);
		Assert.StartsWith("2h 59min", Cenas.lojaShop.contador.text);

		Jogo.Reabrir();
		Host.Run(2);
		Cenas.gc.AbreLojaShop();
		Host.Run(2);
		Assert.False(Cenas.lojaShop.botaoAdEsmeralda.interactable);
		Assert.True(Cenas.lojaShop.contador.gameObject.activeSelf);
		Assert.StartsWith("2h 59min", Cenas.lojaShop.contador.text);
	}

	[Fact]
	public void PacoteNaoPagoNadaDaEPagoDaEsmeraldasERemoverAdsTiraOBanner()
	{
		// The event is static: drop the handlers of earlier tests' games, as a new process would.
		StoreEvents.OnItemPurchased = null;
		Jogo.SemTutorial();
		// Main reloaded (as a sex or language change does): the store object kept from the first
		// load stays the only one subscribed, so a pack is paid once.
		Application.LoadLevel("Main");
		Host.Run(2);
		LimpaRegistros();
		Cenas.gc.AbreLojaShop();
		Jogo.Comando("click Comprar_60_esmeraldas");
		Host.Run(1);
		Assert.Equal(new[] { "id_60_esmeraldas" }, StoreInventory.Requested);
		Assert.Equal(0, Cenas.globais.GetEsmeraldasTotal());

		// The store's answer to a paid purchase, raised by the test.
		StoreEvents.OnItemPurchased(AssetStore.Esmeraldas_60, "");
		Assert.Equal(60, Cenas.globais.GetEsmeraldasTotal());

		StoreEvents.OnItemPurchased(AssetStore.Remover_Ads, "");
		Assert.Equal(1, Cenas.menu.itensCompradosShop[0]);
		for (int i = 0; i < 2; i++)
		{
			Cenas.gc.AbreLojaPersonagem();
			Cenas.gc.DesativaLojaPersonagem();
		}
		Assert.Empty(Chartboost.Shown);
	}

	[Fact]
	public void BannerAoAbrirLojasDaSegundaVezEmDiante()
	{
		Jogo.SemTutorial();
		LimpaRegistros();
		Jogo.Comando("click BotaoContrate");
		Jogo.Comando("click Fechar_Personagens");
		Assert.Empty(Chartboost.Shown);

		Jogo.Comando("click BotaoContrate");
		Jogo.Comando("click Fechar_Personagens");
		Jogo.Comando("click BotaoUpgrades");
		Assert.Equal(new[] { "Default", "Default" }, Chartboost.Shown);
	}

	[Fact]
	public void SemConexaoVideosEPacotesMostramOPopupENadaDao()
	{
		Jogo.SemTutorial();
		LimpaRegistros();
		LoopbackInternet.Desligar();
		try
		{
			Cenas.gc.AbreLojaShop();
			Jogo.Comando("click Ad_Esmeralda");
			Jogo.Comando("click Comprar_60_esmeraldas");
			Cenas.lojaPersonagens.AdCompraPlayer(0);
			Host.Run(2);

			Assert.True(Cenas.popups.popUpOpsGeral.activeSelf);
			Assert.Empty(Advertisement.Shown);
			Assert.Empty(StoreInventory.Requested);
			Assert.Equal(0, Cenas.globais.GetEsmeraldasTotal());
			Assert.Equal(0, PlayVideoZoneButton.adScript.vezesAssistidasMineiros);
		}
		finally
		{
			LoopbackInternet.Ligar();
		}
	}
}
