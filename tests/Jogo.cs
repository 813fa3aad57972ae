using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the player does, in a new data folder: the engine stand-in is
/// one per process, so the tests run one at a time.
/// </summary>
public static class Jogo
{
	public static string Pasta;

	public static void Novo(string cena = "Main", SystemLanguage lingua = SystemLanguage.Portuguese)
	{
		Pasta = Path.Combine(Path.GetTempPath(), "jogo-teste-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Pasta);
		Reabrir(cena, lingua);
	}

	/// <summary>Starts again on the same data folder, as a restarted player would.</summary>
	public static void Reabrir(string cena = "Main", SystemLanguage lingua = SystemLanguage.Portuguese)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Log = null;
		LoopbackInternet.Ligar();
		Cenas.Registrar();
		Host.Reset(Pasta, lingua);
		Host.LoadScene(cena);
		Host.Frame();
	}

	/// <summary>A new game past its first tutorial run: the male miners are chosen and the tutorial's end
	/// step (18, which unlocks every HUD button) is run, as a player who finished it would have.</summary>
	public static void SemTutorial()
	{
		Novo();
		Host.Run(1);
		Comando("click SexoMasculino");
		TutorialManager.instance.ConfirmaTuto(17);
		Host.Run(1);
	}

	public static void Comando(string linha) => Program.Comando(linha.Split(' '));

	static string P(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", v.x, v.y);

	/// <summary>The player's tap at a world point.</summary>
	public static void Tocar(Vector3 p) => Comando("tap " + P(p));

	/// <summary>The player's drag from one world point to another.</summary>
	public static void Arrastar(Vector3 de, Vector3 para) => Comando("drag " + P(de) + " " + P(para));

	/// <summary>Six (emeralds) or twelve (nuggets) slots of a day that began at inicio, one an hour:
	/// all past but the last, ultima, due in a moment.</summary>
	public static DateTime[] Agenda(int n, DateTime inicio, DateTime ultima)
	{
		DateTime[] h = new DateTime[n];
		for (int i = 0; i < n - 1; i++) h[i] = inicio.AddHours(i + 1);
		h[n - 1] = ultima;
		return h;
	}

	/// <summary>Whether the popup shows a few frames on (POPUPManager.AtivaObjeto waits two ends of frame).</summary>
	public static bool Popup(string nome)
	{
		Host.Run(0.1f);
		return Cenas.popupsRaiz.Find(nome).gameObject.activeSelf;
	}
}
