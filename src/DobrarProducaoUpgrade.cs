/*
 * Sells and runs a timed production boost paid in emeralds. A purchase stores the start and end
 * times in GameGlobals and sets its dobroUpgrade flag. Two coroutines then tick once a second: one
 * writes the countdown, and the other ends the boost when the clock passes the end time. At
 * startup the saved times are read back after the first frame, and the boost is resumed or shut
 * down. Each change restarts the scenarios through GameController.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class DobrarProducaoUpgrade : MonoBehaviour {

	public static DobrarProducaoUpgrade dobraScript;

	public GameObject canvasUpgrades;
	public GameObject canvasCards;

	public int custoUpgrade = 8;

	/// <summary>
	/// Parallel arrays: option indice costs custoProducao[indice] emeralds and lasts
	/// horasProducao[indice] hours.
	/// </summary>
	public int[] custoProducao = new int[6];
	public int[] horasProducao = new int[6];

	public bool dobraProducaoAtivo;

	public DateTime inicioDobra;
	public DateTime terminoDobra;
	public TimeSpan tempoRestante;

	public Text _textoTempoRestante;

	public Button botaoCompra;

	void Start () {

		dobraScript = this;

		botaoCompra.interactable = true;

		StartCoroutine (Comeco ());

	}

	/// <summary>
	/// Waits for the end of the first frame before reading the saved times from GameGlobals.
	/// </summary>
	public IEnumerator Comeco(){
		yield return new WaitForEndOfFrame ();
		CarregarVariaveis ();
		CalculoTempoRestante();
	}

	void OnEnable(){

		StartCoroutine (EscreveTempoRestante());
		// Deactivation stopped the expiry check too, so a boost still running ends on time.
		StartCoroutine ("VerificaTermino");

	}

	public void AtivaMenuProducao(){
		SoundsBehaviour.instance.PlaySomClickIcon ();
		canvasUpgrades.SetActive (false);
		canvasCards.SetActive (true);
	}

	public void VoltaCanvasUpgrade(){
		canvasCards.SetActive (false);
		Loja_Upgrades.upgradeScript.AtivaLojaUpgrades();
	}

	public void ComprarDobrarProducao(int indice){

		SoundsBehaviour.instance.PlaySomClickIcon ();

		// A boost can't be bought while one is running. A purchase is recorded as upgrade index 7
		// and grants achievement 4.
		if (!dobraProducaoAtivo) {
			if (GameGlobals.globalScript.GetEsmeraldasTotal () >= custoProducao [indice]) {

				GameGlobals.globalScript.AddEsmeraldas (-custoProducao [indice]);

				Loja_Upgrades.upgradeScript.AddCompraIndice (7);

				AtivarProducao (indice);

				VoltaCanvasUpgrade ();

				if (!GameGlobals.globalScript.loading) {
					SaveLoad.saveLoadScript.Save ();
				}

				if (UnityAnalytics.instance != null) {
					UnityAnalytics.instance.AddEventoCompraDobrarProducao(horasProducao[indice]);
				}

				AchievementsManager.instance.AddConquistaFeita (4);

			} else {
				
				Loja_Upgrades.upgradeScript.AtivaPOPUP (true, false);
			
			} 
		}

	}

	/// <summary>
	/// The boost ends only when the local clock is strictly past the end time.
	/// </summary>
	public void CheckTermino(){

		DateTime agora = DateTime.Now;

		if (dobraProducaoAtivo && DateTime.Compare (agora, terminoDobra) > 0) {
			DesativarProducao ();
		}
			
	}

	public void AtivarProducao(int indice){
		
		dobraProducaoAtivo = true;

		inicioDobra = DateTime.Now;
		// Example: a 2-hour option bought at 10:00 ends at 12:00, and tempoRestante starts at the
		// full 2 hours.
		terminoDobra = inicioDobra.AddHours (horasProducao [indice]);

		GameGlobals.globalScript.inicioDobraProducao = inicioDobra;
		GameGlobals.globalScript.terminoDobraProducao = terminoDobra;
		GameGlobals.globalScript.dobroUpgrade = true;

		UIBehaviour.uiController.AtivaDobrox2 (true);

		tempoRestante = terminoDobra.Subtract (inicioDobra);

		botaoCompra.interactable = false;

		StartCoroutine ("EscreveTempoRestante");
		StartCoroutine ("VerificaTermino");

		// Started on GameController, so the coroutine runs on that object rather than this one.
		GameController.controllerScript.StartCoroutine ("RecarregaCenarios");

	}

	/// <summary>
	/// Resumes a saved boost. dobraProducaoAtivo must already have been set by CarregarVariaveis.
	/// </summary>
	public void CarregaProducaoAtiva(){

		inicioDobra = GameGlobals.globalScript.inicioDobraProducao;
		terminoDobra = GameGlobals.globalScript.terminoDobraProducao;

		UIBehaviour.uiController.AtivaDobrox2 (true);

		tempoRestante = terminoDobra.Subtract (inicioDobra);

		botaoCompra.interactable = false;

		StartCoroutine ("EscreveTempoRestante");
		StartCoroutine ("VerificaTermino");

		GameController.controllerScript.StartCoroutine ("RecarregaCenarios");

	}

	public void DesativarProducao(){

		dobraProducaoAtivo = false;

		GameGlobals.globalScript.dobroUpgrade = false;

		UIBehaviour.uiController.AtivaDobrox2 (false);

		botaoCompra.interactable = true;

		StopCoroutine ("EscreveTempoRestante");
		StopCoroutine ("VerificaTermino");

		_textoTempoRestante.gameObject.SetActive (false);

		GameController.controllerScript.StartCoroutine ("RecarregaCenarios");

	}

	public void CarregarVariaveis(){

		inicioDobra = GameGlobals.globalScript.inicioDobraProducao;
		terminoDobra = GameGlobals.globalScript.terminoDobraProducao;

		DateTime agora = DateTime.Now;

		// A time exactly equal to the end leaves the flag unchanged.
		if (DateTime.Compare (agora, terminoDobra) > 0) {
			dobraProducaoAtivo = false;
		} else if (DateTime.Compare (agora, terminoDobra) < 0) {
			dobraProducaoAtivo = true;
		}

		if (!GameGlobals.globalScript.loading) {
			SaveLoad.saveLoadScript.Save ();
		}

	}

	public void CalculoTempoRestante(){

		if (dobraProducaoAtivo) {
			CarregaProducaoAtiva ();
		} else if(!dobraProducaoAtivo) {
			DesativarProducao ();
		}

	}

	/// <summary>
	/// Checks once a second and stops on its own once the flag turns false.
	/// </summary>
	public IEnumerator VerificaTermino(){

		while (dobraProducaoAtivo) {

			CheckTermino ();

			yield return new WaitForSeconds (1);
		}

	}
		
	public IEnumerator EscreveTempoRestante(){

		_textoTempoRestante.gameObject.SetActive (true);

		while (GameGlobals.globalScript == null) {
			yield return 0;
		}

		// The flag and end time come from GameGlobals, so the countdown follows the saved state.
		dobraProducaoAtivo = GameGlobals.globalScript.dobroUpgrade;
		terminoDobra = GameGlobals.globalScript.terminoDobraProducao;
			
		while (dobraProducaoAtivo) {
			
			DateTime agora = DateTime.Now;

			tempoRestante = terminoDobra.Subtract (agora);

			// TimeSpan.Hours is only the hours part, so 26 hours left shows as 2h.
			_textoTempoRestante.text = tempoRestante.Hours.ToString ()
				+ "h " + tempoRestante.Minutes.ToString () + "min " + tempoRestante.Seconds.ToString () + "sec";

			yield return new WaitForSeconds (1);

		}

		// Reached once the flag is false. This shuts the boost down and hides the countdown.
		DesativarProducao ();
		_textoTempoRestante.gameObject.SetActive (false);

	}
}
