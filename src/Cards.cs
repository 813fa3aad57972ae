/*
 * Runs one shop upgrade card: it shows the card's picture, price and bonus texts, applies the
 * bonus of the owned level to the game systems, and buys the next level. nivel indexes the bonus
 * in force, and nivelAparente indexes the next purchase in custo and vantagem; each purchase
 * raises both by one. AtualizaCard runs from Start and after each purchase, so a loaded level is
 * pushed into the game at start. How the card behaves depends on indice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cards : MonoBehaviour {

	private string nome;
	private int custoEsmeralda;
	private double custoGold;

	/// <summary>
	/// Goes one past nivelMax when the card is maxed. Because custo and vantagem are still read at
	/// that index, they need entries up to nivelMax + 1.
	/// </summary>
	public int nivelAparente = 1;

	public int nivelMax = 7;

	public int nivel;

	public int indice;

	public Text custoGoldTexto;
	public Text custoEsmeraldaTexto;
	public Text vantagemTexto;

	public Text atualTexto;

	public GameController gameController;

	public Image imagemCard;
	public Sprite[] imagensArray = new Sprite[8];

	public GameObject botaoGold;
	public GameObject botaoEsmeralda;
	public GameObject botaoValorMaximo;

	public GameGlobals globalScript;

	public UIBehaviour uiController;

	public double[] custo = new double[10];
	public float[] vantagem = new float[10];

	public string Nome;
		
	void Start () {

		uiController = FindObjectOfType(typeof(UIBehaviour)) as UIBehaviour;

		AtualizaCard ();

	}
		
	public void AtualizaCard(){

		bool idiomaPort = MenuBehaviour.menuScript.idiomaPort;

		//imagens
		if(imagensArray.Length > 0){
			
			if(indice == 6){
				if(nivelAparente > 1){
					imagemCard.sprite = imagensArray[1];
				}
			}	
			else if(indice == 5){
				if(GameGlobals.globalScript.sexoMasc){
					imagemCard.sprite = imagensArray[0];
				}
				else{
					imagemCard.sprite = imagensArray[1];
				}
			}	
			else if(indice == 4){
				if(GameGlobals.globalScript.sexoMasc){
					imagemCard.sprite = imagensArray[0];
				}
				else{
					imagemCard.sprite = imagensArray[1];
				}
			}
			else{
				if(nivelAparente >= 3){
					imagemCard.sprite = imagensArray[1];

					if(nivelAparente >= 6){
						imagemCard.sprite = imagensArray[2];
					}
				}
			}
		}

		//custos
		if((nivelAparente < nivelMax) && indice != 5){
			
			botaoEsmeralda.SetActive (false);
			botaoGold.SetActive (true);

			custoEsmeralda = 0;
			custoGold = custo [nivelAparente];


		}
		else if((nivelAparente >= nivelMax) || indice == 5){
			
			if(indice == 0 || indice == 4 || indice == 5 || indice == 9 || indice == 10){
				
				botaoGold.SetActive (false);
				botaoEsmeralda.SetActive (true);

				custoGold = 0;
				custoEsmeralda = (int) (custo[nivelAparente]);
			}
			else{
				
				botaoEsmeralda.SetActive (false);
				botaoGold.SetActive (true);

				custoEsmeralda = 0;
				custoGold = custo [nivelAparente];
			}
		}

		bool valorMaximo = false;

		// Past nivelMax the card is maxed. Achievement 16 is granted, both prices become zero and
		// both buttons stop responding.
		if(nivelAparente > nivelMax){
			
			valorMaximo = true;

			if(AchievementsManager.instance != null){
				// An empty flag array means the achievements are not loaded yet, so no unlock is
				// attempted.
				if(AchievementsManager.instance.conquistasCompletas.Length > 0){
					AchievementsManager.instance.AddConquistaFeita(16);
				}
			}

			custoEsmeralda = 0;
			custoGold = 0;

			botaoEsmeralda.GetComponent<Button> ().interactable = false;
			botaoGold.GetComponent<Button> ().interactable = false;

			if (atualTexto != null) {
				if(idiomaPort){
					atualTexto.text = "Atual: " + vantagem [nivel];
				}
				else{
					atualTexto.text = "Current: " + vantagem [nivel];
				}
			}

			if(imagensArray.Length > 0 && (indice != 4 && indice != 5)){
				imagemCard.sprite = imagensArray[imagensArray.Length - 1];
			}
		}

		if (atualTexto != null) {
			if(idiomaPort){
				atualTexto.text = "Atual: " + vantagem [nivel];
			}
			else{
				atualTexto.text = "Current: " + vantagem [nivel];
			}
		}

		if(idiomaPort){
			vantagemTexto.text = "Próximo upgrade: " + vantagem [nivelAparente];
		}
		else{
			vantagemTexto.text = "Next upgrade: " + vantagem [nivelAparente];
		}


		//texto final
		if(indice == 0){//destravamento
			vantagemTexto.text += "h";
			atualTexto.text += "h";
		}

		if(indice == 2){
			if(idiomaPort){
				atualTexto.text += " combi.";
			}
			else{
				atualTexto.text += " merges";
			}
		}

		if(indice == 3 || indice == 4 || indice == 6 || indice == 10){
			vantagemTexto.text += "s";
			atualTexto.text += "s";
		}

		if(indice == 5){
			if(idiomaPort){
				atualTexto.text += " por cenário";
			}
			else{
				atualTexto.text += " by scenario";
			}
		}

		if(indice == 9){

			if(idiomaPort){
				vantagemTexto.text = "Próximo upgrade: nível " + vantagem [nivelAparente];
				atualTexto.text = "Atual: nível " + vantagem [nivel];
			}
			else{
				vantagemTexto.text = "Next upgrade: level " + vantagem [nivelAparente];
				atualTexto.text = "Current: level " + vantagem [nivel];
			}

		}

		if(nivelAparente > nivelMax){
			vantagemTexto.text = "Máx.";
		}

		//ativação upgrade
		if (indice == 2) {
			gameController.SetNumeroMergesFever((int)GetVantagem ());
		}

		if (indice == 3) {
			gameController.SetTempoPowerFever((int)GetVantagem ());
		}

		if (indice == 4) {
			EntregadorMiner.entregaController.SetSegundos (GetVantagem ());
		}

		if (indice == 5) {

			GameGlobals.globalScript.SetNumeroPlayerPorPool((int)GetVantagem ());

		}

		if (indice == 6) {

			gameController.vantagemIma = (int)GetVantagem ();

		}

		if (indice == 9) {

			EntregadorMiner.entregaController.maiorLevel = (int)GetVantagem ();

		}

		if (indice == 10) {

			if(nivel > 0){
				EntregadorMiner.entregaController.liberacaoAutomatica = true;
			}

			EntregadorMiner.entregaController.segundosLiberacao = GetVantagem ();

		}

		//texto de preço final
		if(!valorMaximo){
			custoGoldTexto.text = (SaveLoad.saveLoadScript.ConverteTexto (custoGold, true));
			custoEsmeraldaTexto.text = (SaveLoad.saveLoadScript.EscreveEsmeralda (custoEsmeralda));
		}
		else{
			custoGoldTexto.text = "Máx.";
			custoEsmeraldaTexto.text = "Máx.";
		}

	}

	/// <summary>
	/// Gold is tried first. On a maxed card both prices are zero, so nothing is bought but the game
	/// still saves.
	/// </summary>
	public void ComprarUpgrade(){

		SoundsBehaviour.instance.PlaySomClickIcon ();

		if (custoGold != 0) {
			
			if (globalScript.GetGoldTotal () >= custoGold) {

				Loja_Upgrades.upgradeScript.AddCompraIndice (indice);

				globalScript.AddGold (-custoGold);
				nivel++;
				nivelAparente++;

				AtualizaCard ();

				// During the tutorial a purchase completes step 15 and starts the cart countdown.
				// Lacking gold there completes step 12 instead of opening the shortage popup.
				if (GameController.controllerScript.tutorial) {
					TutorialManager.instance.ConfirmaTuto (15);
					EntregadorMiner.entregaController.ComecaCarroContagem ();
				}

				// Buying card 6 switches the magnet on.
				if (indice == 6) {
					gameController.ima = true;
					gameController.imaAtivo = true;
					GameGlobals.globalScript.ConfereIma ();
				}

				if (UnityAnalytics.instance != null) {
					UnityAnalytics.instance.AddEventoCompraUpgrade (Nome, nivel);
				}

			}
			else{
				if(GameController.controllerScript.tutorial){
					TutorialManager.instance.ConfirmaTuto (12);
				}
				else{
					// The second argument is true for a gold shortfall and false for an emerald
					// one.
					Loja_Upgrades.upgradeScript.AtivaPOPUP (true, true);
				}
			}


		} else if (custoEsmeralda != 0) {
			
			if (globalScript.GetEsmeraldasTotal () >= custoEsmeralda) {
				
				globalScript.AddEsmeraldas (-custoEsmeralda);
				nivel++;
				nivelAparente++;
				AtualizaCard ();

				Loja_Upgrades.upgradeScript.AddCompraIndice (indice);

				if (UnityAnalytics.instance != null) {
					UnityAnalytics.instance.AddEventoCompraUpgrade (Nome, nivel);
				}

			} else {
				Loja_Upgrades.upgradeScript.AtivaPOPUP (true, false);
			}

		}

		if (!GameGlobals.globalScript.loading) {
			SaveLoad.saveLoadScript.Save ();
		}

	}

	/// <summary>
	/// Bonus of the owned level. With nivel 0 this is vantagem[0].
	/// </summary>
	public float GetVantagem(){
		return vantagem [nivel];
	}

}
