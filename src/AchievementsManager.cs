/*
 * Keeps the unlocked state of each achievement and paints the achievement list from it. Start
 * collects the UI rows, one per child of conquistasPai. SetConquistasGanhas must supply the
 * completion flags before CarregaConquistas or any AddConquistaFeita runs, because those index
 * conquistasCompletas by row. Each unlock path marks the flag, may show the popup, repaints the
 * whole list and saves unless a load is in progress. The delayed variant marks the flag at once
 * and shows the popup later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour {

	public static AchievementsManager instance;

	public bool menuAberto;

	public int numeroConquistas;
	/// <summary>
	/// Index i matches the i-th child of conquistasPai.
	/// </summary>
	public bool[] conquistasCompletas;
	public GameObject[] conquistasUI;
	public Transform conquistasPai;
	public Text conquistasTexto;

	/// <summary>
	/// English texts by row index, used only when the menu language is not Portuguese.
	/// </summary>
	public string[] nomesING = new string[7];
	public string[] descricaoING = new string[7];

	void Start () {
	
		instance = this;

		numeroConquistas = conquistasPai.childCount;
		conquistasUI = new GameObject[numeroConquistas];

		for(int i = 0; i < numeroConquistas; i++){
			conquistasUI[i] = conquistasPai.GetChild(i).gameObject;
		}
	}

	public void CarregaConquistas(){

		int conquistasGanhas = 0;
	
		for(int i = 0; i < numeroConquistas; i++){

			// Both colours start opaque and only their alpha changes below. Unlocked rows use 255,
			// and locked rows use 100, which is about 39% opacity.
			Color32 corFundo = Color.white;
			Color32 corPretaFonte = Color.black;

			Image fundoImagem = conquistasUI[i].transform.Find ("Fundo").gameObject.GetComponent<Image>();
			Button botaoFacebook = conquistasUI[i].transform.Find ("Face").gameObject.GetComponent<Button>();
			Text nomeTexto = conquistasUI[i].transform.Find ("Nome").gameObject.GetComponent<Text>();
			Text descricaoText = conquistasUI[i].transform.Find ("Descricao").gameObject.GetComponent<Text>();

			if(conquistasCompletas[i]){

				corFundo.a = 255;
				corPretaFonte.a = 255;

				fundoImagem.color = corFundo;
				botaoFacebook.gameObject.SetActive(true);
				botaoFacebook.interactable = true;
				nomeTexto.color = corFundo;
				descricaoText.color = corPretaFonte;

				conquistasGanhas++;
			}
			else{

				corFundo.a = 100;
				corPretaFonte.a = 100;

				botaoFacebook.gameObject.SetActive(false);
				botaoFacebook.interactable = false;

				fundoImagem.color = corFundo;
				nomeTexto.color = corFundo;
				descricaoText.color = corPretaFonte;

			}

			// Rows 1, 4 and 11 tint NomeImagem with the dark colour and row 12 with the light one,
			// so the image dims with its row.
			if(i == 1 || i == 4 || i == 11){
				GameObject nomeImagem = conquistasUI[i].transform.Find ("NomeImagem").gameObject;
				nomeImagem.GetComponent<Image>().color = corPretaFonte;
			}
			else if(i == 12){
				GameObject nomeImagem = conquistasUI[i].transform.Find ("NomeImagem").gameObject;
				nomeImagem.GetComponent<Image>().color = corFundo;
			}

			// In English those four rows hide NomeImagem, and every row takes its texts from
			// nomesING and descricaoING by its index.
			if(!MenuBehaviour.menuScript.idiomaPort){
				if(i == 12 || i == 1 || i == 4 || i == 11){
					GameObject nomeImagem = conquistasUI[i].transform.Find ("NomeImagem").gameObject;
					nomeImagem.SetActive(false);
				}
				TrocaIdiomaConquistas(i, nomeTexto, descricaoText);
			}

			// Each listener gets its own copy of the row. Capturing i directly would give every
			// button the loop's final value.
			int tempI = i;

			// This method runs on every unlock, so old listeners are cleared to stop share calls
			// from stacking.
			botaoFacebook.onClick.RemoveAllListeners();
			botaoFacebook.onClick.AddListener(() => { 
				TocaSomClique();
				CompartilharConquista(tempI); 
			});

		}

		// Example: 3 of 17 rows unlocked prints "Conquistas: 3/17".
		if(MenuBehaviour.menuScript.idiomaPort){
			conquistasTexto.text = "Conquistas: " + conquistasGanhas + "/" + (numeroConquistas);
		}
		else{
			conquistasTexto.text = "Achievements: " + conquistasGanhas + "/" + (numeroConquistas);
		}

	}

	/// <summary>
	/// With an equal length, the caller's array itself is kept. With a shorter one, its values are
	/// copied into a new array sized to the rows and the rest stay false. With a longer one,
	/// nothing changes.
	/// </summary>
	public void SetConquistasGanhas(bool[] temp){

		if(temp.Length == (conquistasPai.childCount)){
			conquistasCompletas = temp;
		}
		else if(temp.Length < (conquistasPai.childCount)){

			conquistasCompletas = new bool[conquistasPai.childCount];

			for(int i = 0; i < (temp.Length); i++){
				conquistasCompletas[i] = temp[i];
			}
		}

	}

	/// <summary>
	/// Shows the popup only for a row already marked, as the delayed AddConquistaFeita leaves it,
	/// then repaints and saves.
	/// </summary>
	public void EntregaConquistaFeita(int indice){

		if(conquistasCompletas[indice]){				
			POPUPManager.instance.GanhaConqusta(conquistasUI[indice]);
		}

		CarregaConquistas();

		if(!GameGlobals.globalScript.loading){
			SaveLoad.saveLoadScript.StatusSave ();
		}

	}

	public void AddConquistaFeita(int indice){

		// Only the upper bound is checked. The popup appears only on the first unlock, but the
		// repaint and save happen on every call.
		if(indice < numeroConquistas){
			if(!conquistasCompletas[indice]){
				conquistasCompletas[indice] = true;
				POPUPManager.instance.GanhaConqusta(conquistasUI[indice]);
			}
		}

		CarregaConquistas();

		if(!GameGlobals.globalScript.loading){
			SaveLoad.saveLoadScript.StatusSave ();
		}

	}

	/// <summary>
	/// When entrega is false, the row is marked without the popup.
	/// </summary>
	public void AddConquistaFeita(int indice, bool entrega){

		if(indice < numeroConquistas){
			if(!conquistasCompletas[indice]){
				conquistasCompletas[indice] = true;
				if(entrega){
					POPUPManager.instance.GanhaConqusta(conquistasUI[indice]);
				}
			}
		}

		CarregaConquistas();

		if(!GameGlobals.globalScript.loading){
			SaveLoad.saveLoadScript.StatusSave ();
		}
		
	}

	/// <summary>
	/// Marks the row now without a popup and shows the popup atraso seconds later. A row already
	/// unlocked does nothing, not even a repaint.
	/// </summary>
	public void AddConquistaFeita(int indice, float atraso){

		if(!conquistasCompletas[indice]){
			AddConquistaFeita(indice, false);
			StartCoroutine(AtrasoConquista(indice, atraso));
		}

	}

	public IEnumerator AtrasoConquista(int indice, float atrasoTempo){
		yield return new WaitForSeconds(atrasoTempo);
		EntregaConquistaFeita(indice);
	}

	/// <summary>
	/// Reads the label on screen, so after an English repaint it returns the English name.
	/// </summary>
	public string GetNomeConquista(int indice){
		string s = "";
		s = conquistasUI[indice].transform.Find("Nome").gameObject.GetComponent<Text>().text;
		return s;
	}

	public string GetDescricaoConquista(int indice){
		string s = "";
		s = conquistasUI[indice].transform.Find("Descricao").gameObject.GetComponent<Text>().text;
		return s;
	}

	public bool GetConquistaFeita(int indice){
		return conquistasCompletas[indice];
	}

	public void TrocaIdiomaConquistas(int indice, Text nome, Text descricao){
		nome.text = nomesING[indice];
		descricao.text = descricaoING[indice];
	}

	/// <summary>
	/// Without a connection, the general error popup is shown instead of sharing.
	/// </summary>
	public void CompartilharConquista(int indice){

		Debug.Log(indice);

		if(GameController.HasConnection()){
			if(FacebookManager.instance != null){
				FacebookManager.instance.ShareCustom(indice);
			}else{
				Debug.Log("Era Null");
			}
		}
		else{
			POPUPManager.instance.AtivaPopUpOpsGeral(true);
		}		

	}

	public void TocaSomClique(){
		if (SoundsBehaviour.instance != null) {
			SoundsBehaviour.instance.PlaySomClickIcon();
		}
	}

}
