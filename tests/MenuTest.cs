/*
 * Exercises the menu panels and popups through click, key, set and quit commands. It then checks
 * UI text, PlayerPrefs, the save file and the recorders FB.Shared, Host.OpenedUrls and
 * LocalNotification.Scheduled. These recorders are static, so a test clears the one it counts
 * before starting its game; otherwise entries from earlier tests would stay. Persistence is
 * checked by quitting or saving, then calling Jogo.Reabrir on the same folder. Some buttons are
 * invoked directly through onClick when a test needs to wrap the click or reach a slot by index.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs "achievements and sharing", "minerpedia", "statistics", "options and language" and the popups.</summary>
public class MenuTest
{
	/// <summary>Opens the menu and one of its panels, as the player would.</summary>
	static void AbreMenu(string conteudo)
	{
		Jogo.Comando("click BotaoMenu");
		// Waits 0.2 s after opening the menu, so the panel button is clicked once the menu has had
		// time to open.
		Host.Run(0.2f);
		Jogo.Comando("click " + conteudo);
	}

	static Transform Conquista(int i) => Cenas.conquistas.conquistasPai.GetChild(i);
	/// <summary>
	/// Read on each use, it finds the label of the achievements button; later checks compare it to
	/// tell which language is showing.
	/// </summary>
	static Text Abre => Cenas.menu.conteudoMenu.transform.Find("AbreConquistas/Text").GetComponent<Text>();

	[Fact]
	public void ConquistaMostraBannerEmFilaFicaSalvaEECompartilhadaOuPedeConexao()
	{
		// Clearing the list first lets Single below see only this test's share.
		FB.Shared.Clear();
		Jogo.SemTutorial();
		// Two achievements granted at once show their banners one after the other.
		AchievementsManager.instance.AddConquistaFeita(2);
		AchievementsManager.instance.AddConquistaFeita(3);
		Host.Run(1);
		Text nomeTopo = Cenas.popups.conquistaTopo.transform.GetChild(1).GetComponent<Text>();
		Assert.Equal("Fora daqui!", nomeTopo.text);
		// The second waits for the first banner's 5 s.
		Host.Run(5);
		Assert.True(Cenas.popups.conquistaTopo.activeSelf);
		Assert.Equal("Divino", nomeTopo.text);

		Jogo.Comando("quit");
		// The game is quit and reopened, so the two achievements shown afterwards must come from
		// stored data.
		Jogo.Reabrir();
		Host.Run(1);
		AbreMenu("AbreConquistas");
		Assert.Equal("Conquistas: 2/21", Cenas.conquistas.conquistasTexto.text);
		Assert.True(Conquista(2).Find("Face").gameObject.activeSelf);
		Assert.False(Conquista(4).Find("Face").gameObject.activeSelf);
		// A locked achievement has no face and a faded background, with alpha 100 of 255.
		Assert.Equal(100, ((Color32)Conquista(4).Find("Fundo").GetComponent<Image>().color).a);
		// Clicking a finished one shares its name, its description and the store link as a single
		// post.
		Jogo.Comando("click Conquista (2)/Face");
		Assert.Equal(("Fora daqui!", "Expulse o Mr. Apelão cutucando-o 10 vezes.", "https://play.google.com/store/apps/details?id=YOUR_APP_ID"), FB.Shared.Single());

		// Offline: the no-connection popup, nothing shared.
		LoopbackInternet.Desligar();
		// The click is invoked inside try/finally so the connection comes back even if the click
		// throws, which keeps later tests online.
		try { Conquista(3).Find("Face").GetComponent<Button>().onClick.Invoke(); }
		finally { LoopbackInternet.Ligar(); }
		Host.Run(0.2f);
		Assert.True(Cenas.popups.popUpOpsGeral.activeSelf);
		// There is still just one share, so the offline click added none.
		Assert.Single(FB.Shared);
	}

	[Fact]
	public void MinerpediaMostraOsConhecidosAbreODetalheENavega()
	{
		Jogo.SemTutorial();
		// A level 2 miner: its reveal makes levels 1 and 2 known.
		GameController.controllerScript.EntregaMiner(1);
		Host.Run(8);
		AbreMenu("AbreMinerpedia");
		Host.Run(0.5f);
		Transform grade = Cenas.minerpedia.allMiners;
		// The grid has 53 slots. A slot is white when its miner is known and black otherwise:
		// slots 0 and 1 are known, while 2, 24 and 48 are not.
		Assert.Equal(53, grade.childCount);
		Assert.Equal(Color.white, grade.GetChild(0).GetComponent<Image>().color);
		Assert.Equal(Color.white, grade.GetChild(1).GetComponent<Image>().color);
		Assert.Equal(Color.black, grade.GetChild(2).GetComponent<Image>().color);
		Assert.Equal(Color.black, grade.GetChild(24).GetComponent<Image>().color);
		Assert.Equal(Color.black, grade.GetChild(48).GetComponent<Image>().color);

		grade.GetChild(0).GetComponent<Button>().onClick.Invoke();
		Host.Run(1);
		Text nome = Cenas.minerpedia.paiIndividual.transform.Find("ConteudoCard/Nome").GetComponent<Text>();
		Text gps = Cenas.minerpedia.paiIndividual.transform.Find("ConteudoCard/GPS").GetComponent<Text>();
		Text descricao = Cenas.minerpedia.paiIndividual.transform.Find("ConteudoCard/Descricao").GetComponent<Text>();
		Assert.Equal("Nome:\nMineiro 1", nome.text);
		Assert.Equal("Um mineiro de nível 1 que cava ouro sem parar.", descricao.text);
		Assert.Contains("1.0", gps.text);
		// The arrows step through the slots. An unknown slot shows question marks for both its
		// name and its description.
		Jogo.Comando("click SetaDireita");
		Assert.Equal("Nome:\nMineiro 2", nome.text);
		Jogo.Comando("click SetaDireita");
		Assert.Equal("Nome:\n??????", nome.text);
		Assert.Equal("??????", descricao.text);
		// Back from card 3 to card 2, the strip of earlier cards shows card 1 as known.
		Jogo.Comando("click SetaDireita");
		Jogo.Comando("click SetaEsquerda");
		Assert.Equal(Color.white, Cenas.minerpedia.passado[0].color);
		Jogo.Comando("click VoltarMenu");
		Assert.False(Cenas.minerpedia.paiIndividual.activeSelf);
		// A god's card (slot 48 on) opens too.
		grade.GetChild(50).GetComponent<Button>().onClick.Invoke();
		Host.Run(1);
		Assert.Equal("Nome:\n??????", nome.text);
	}

	[Fact]
	public void EstatisticasMostramOsTotaisDoJogo()
	{
		Jogo.SemTutorial();
		// Each miner counts once at its level: bought, reused from the dead ones, released from a
		// cart, or made by a merge.
		GameController gc = GameController.controllerScript;
		gc.EntregaMiner(0);
		gc.EntregaMiner(0);
		Host.Run(1);
		PersonagensBehaviour[] uns = Cenas.pools[0].GetComponentsInChildren<PersonagensBehaviour>();
		uns[0].Fundir(uns[1].gameObject);
		Host.Run(8);
		gc.EntregaMiner(0);
		// The cart's countdown is started directly. After 10.5 s, the tap at 3.1, -3 releases one
		// more level-1 miner.
		Cenas.entregador.ComecaCarroContagem();
		Host.Run(10.5f);
		Jogo.Comando("tap 3.1 -3");
		Host.Run(3);
		PersonagensBehaviour[] m = Cenas.pools[0].GetComponentsInChildren<PersonagensBehaviour>();
		// At this point there are one level 2 and two level 1 miners. The first merge makes a
		// second level 2, and merging the two level 2 miners gives a level 3.
		m[2].Fundir(m[1].gameObject);
		Host.Run(1);
		m[0].Fundir(m[2].gameObject);
		Host.Run(8);
		gc.EntregaMiner(2);
		Host.Run(8); // past the new-miner reveal
		AbreMenu("AbreEstatisticas");
		Host.Run(0.2f);
		Text[] s = Cenas.menu.statusLista;
		// Counted once per miner: four at level 1, two at level 2, and two at level 3 (one merged,
		// one delivered). GPS 12 comes from the two level 3 miners at 6 each.
		Assert.Equal("GPS Atual:  12", s[0].text);
		Assert.StartsWith("Gold Total: ", s[5].text);
		Assert.Equal("Mineiro mais alto conhecido: 3", s[7].text);
		Assert.Equal("Total de Esmeraldas: 0", s[9].text);
		Assert.StartsWith("Mineiro 1:\nMineiro 2:\nMineiro 3:\n???????\n", Cenas.menu.textoPersonagens.text);
		Assert.StartsWith("4\n2\n2\n0\n", Cenas.menu.comprasTodosPersonagens.text);
	}

	[Fact]
	public void VolumesSonsEIdiomaFicamDepoisDeReabrir()
	{
		Jogo.SemTutorial();
		AbreMenu("AbreOpcoes");
		Jogo.Comando("set VolumeBG 0.25");
		Jogo.Comando("set VolumeEfeitos 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("Sons"));
		Assert.Equal(0.2f, GameGlobals.globalScript.volumeParametro);
		// The effects button mutes them, and that too is kept.
		Jogo.Comando("click SomEfeitos");
		Assert.Equal(0, PlayerPrefs.GetInt("Sons"));
		// Idioma switches to English, which changes both the menu label and the character XML
		// path.
		Jogo.Comando("click Idioma");
		Host.Run(0.5f);
		Assert.Equal("Achievements", Abre.text);
		Assert.Equal("Personagens/XML/XML_Personagens_Masc_ING", GameController.controllerScript.GetCaminhoXml());

		Jogo.Comando("quit");
		Jogo.Reabrir();
		Host.Run(1);
		// After the reopen, the slider value, the BG pref, the muted effects and English all come
		// back.
		Assert.Equal(0.25f, Cenas.menu.volumeBG.value);
		Assert.Equal(1, PlayerPrefs.GetInt("BG"));
		Assert.False(Cenas.menu.CheckSomEffeitos());
		Assert.False(Cenas.menu.idiomaPort);
		Assert.Equal("Achievements", Abre.text);
		AbreMenu("AbreInfo");
		Assert.True(Cenas.menu.textoInfoIng.activeInHierarchy);
		Assert.False(Cenas.menu.textoInfoPort.activeInHierarchy);

		// Back to Portuguese: saved and Main reloaded.
		Jogo.Comando("click VoltarMenu");
		Host.Run(0.2f);
		Jogo.Comando("click AbreOpcoes");
		Jogo.Comando("click Idioma");
		Host.Run(1);
		Assert.True(Cenas.menu.idiomaPort);
		Assert.Equal("Conquistas", Abre.text);
	}

	[Fact]
	public void EscapeFechaOPopupOuAbreOSairQueSalvaESai()
	{
		// The sex choice stays until a sex is chosen: Escape neither closes it nor opens the quit popup.
		Jogo.Novo();
		Host.Run(1);
		Jogo.Comando("key escape");
		Host.Run(0.2f);
		// Both the popup object and the manager's PopUpAtivo flag show that the sex choice is
		// still open.
		Assert.True(Cenas.popups.popUpSexo.activeSelf && Cenas.popups.PopUpAtivo);
		Assert.False(Cenas.popups.popUpSair.activeSelf);

		// The list is cleared so that the single entry checked at the end is the one queued on
		// quitting.
		LocalNotification.Scheduled.Clear();
		Jogo.SemTutorial();
		AbreMenu("AbreOpcoes");
		Jogo.Comando("click ReiniciarJogo");
		Host.Run(0.2f);
		Assert.True(Cenas.popups.popUpReiniciarJogo.activeSelf);
		// An unknown key leaves the popup open. Escape closes it together with its overlay and the
		// menu.
		Jogo.Comando("key foo");
		Assert.True(Cenas.popups.popUpReiniciarJogo.activeSelf);
		Jogo.Comando("key escape");
		Assert.False(Cenas.popups.popUpReiniciarJogo.activeSelf);
		Assert.False(Cenas.popups.antiRay.activeSelf);
		Assert.False(Cenas.popups.PopUpAtivo);
		Assert.False(Cenas.menu.conteudoMenu.activeSelf);

		// With nothing open, Escape opens the quit popup instead.
		Jogo.Comando("key escape");
		Host.Run(0.2f);
		Assert.True(Cenas.popups.popUpSair.activeSelf);
		Jogo.Comando("click SairNao");
		Assert.False(Cenas.popups.popUpSair.activeSelf);
		Jogo.Comando("key escape");
		Host.Run(0.2f);
		// The save is deleted before SairSim, so finding it afterwards proves that quitting wrote
		// it.
		File.Delete(Path.Combine(Jogo.Pasta, "saveFile.GME"));
		Jogo.Comando("click SairSim");
		Assert.True(Host.QuitRequested);
		Assert.True(File.Exists(Path.Combine(Jogo.Pasta, "saveFile.GME")));
		Assert.Single(LocalNotification.Scheduled);
	}

	[Fact]
	public void AvaliarDepoisPerguntaEmDoisDiasEAvaliarDaUmaEsmeraldaEAbreALoja()
	{
		Host.OpenedUrls.Clear();
		Jogo.SemTutorial();
		// Past level 8 the start asks for a rating.
		GameController.controllerScript.levelNewPlayer = 9;
		// The game is saved so the reopened game reads level 9 from the save.
		SaveLoad.saveLoadScript.Save();
		Jogo.Reabrir();
		Host.Run(2.5f);
		Assert.True(Cenas.popups.popUpAvalieApp.activeSelf);
		Jogo.Comando("click AvaliarDepois");
		Assert.False(Cenas.popups.popUpAvalieApp.activeSelf);

		Jogo.Reabrir();
		// Right after AvaliarDepois, a reopen does not ask again.
		Host.Run(2.5f);
		Assert.False(Cenas.popups.popUpAvalieApp.activeSelf);
		// Two days on.
		GameGlobals.globalScript.horaDepoisAppRate = DateTime.Now.AddMinutes(-1);
		SaveLoad.saveLoadScript.Save();
		Jogo.Reabrir();
		Host.Run(2.5f);
		Assert.True(Cenas.popups.popUpAvalieApp.activeSelf);
		int esmeraldas = Cenas.globais.GetEsmeraldasTotal();
		Jogo.Comando("click AvaliarAgora");
		// Rating now gives one emerald and opens the store page once. A reopen after that no
		// longer asks.
		Assert.Equal(esmeraldas + 1, Cenas.globais.GetEsmeraldasTotal());
		Assert.Equal("https://play.google.com/store/apps/details?id=YOUR_APP_ID", Host.OpenedUrls.Single());
		Jogo.Reabrir();
		Host.Run(2.5f);
		Assert.False(Cenas.popups.popUpAvalieApp.activeSelf);
	}

	[Fact]
	public void ReiniciarApagaOsSavesEAvisaSeHouveCompra()
	{
		Jogo.SemTutorial();
		GameController.controllerScript.EntregaMiner(2);
		Host.Run(8); // past the new-miner reveal
		AbreMenu("AbreOpcoes");
		Jogo.Comando("click ReiniciarJogo");
		Host.Run(0.2f);
		Jogo.Comando("click ReiniciarSim");
		Host.Run(1);
		// A new game: 3000 gold and the sex choice again.
		Assert.Equal(3000, Cenas.globais.GetGoldTotal());
		Assert.True(Cenas.popups.popUpSexo.activeSelf);

		// The event is cleared, so the purchase raised below reaches only the handlers added by
		// the game started next.
		StoreEvents.OnItemPurchased = null;
		Jogo.SemTutorial();
		StoreEvents.OnItemPurchased(AssetStore.Esmeraldas_200, "");
		AbreMenu("AbreOpcoes");
		Jogo.Comando("click ReiniciarJogo");
		Host.Run(0.2f);
		Jogo.Comando("click ReiniciarSim");
		Host.Run(0.2f);
		// A past purchase makes the reset show a second warning with the item's text and price.
		// Confirming it clears the bought emeralds too.
		Assert.True(Cenas.popups.popUpGarantiaReiniciar.activeSelf);
		Assert.Equal("Você já comprou um item:", Cenas.popups.textoReiniciar.text);
		Assert.Equal("R$ 4.99", Cenas.popups.precoShop.text);
		Assert.Equal(200, Cenas.globais.GetEsmeraldasTotal());
		Jogo.Comando("click GarantiaReiniciar");
		Host.Run(1);
		Assert.Equal(0, Cenas.globais.GetEsmeraldasTotal());
		Assert.True(Cenas.popups.popUpSexo.activeSelf);
	}

	[Fact]
	public void PopupDeErroRecarregaOMainAoFechar()
	{
		Jogo.SemTutorial();
		POPUPManager antigo = Cenas.popups;
		// With bugCrash set, closing the error popup reloads Main. The new POPUPManager starts
		// with the flag false.
		antigo.bugCrash = true;
		antigo.AtivaPopUpOpsGeral("Xiii, Deu erro!");
		Host.Run(0.2f);
		Jogo.Comando("click OpsGeralOK");
		Host.Run(0.5f);
		Assert.NotSame(antigo, POPUPManager.instance);
		Assert.False(POPUPManager.instance.bugCrash);
	}
}
