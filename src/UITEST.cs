/*
 * Adjusts the UI layout once at start, based on the main camera's aspect ratio. Most ranges do
 * nothing. A ratio between 0.55 and 0.57 narrows the scenery. A ratio between 0.74 and 0.759 sets
 * ipad and moves panel edges and the back button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITEST : MonoBehaviour {
	public static UITEST instance;
	/// <summary>
	/// Set true only by the 0.74 to 0.759 branch and never reset, so other screens see false.
	/// </summary>
	[HideInInspector]
	public bool ipad;
	public GameObject cenarioPai;
	public RectTransform painelLojaShop,painelUpgrades,painelPersonagens,painelSeguranca,painelProducao;
	public RectTransform fundoMenu,fundoConquista,fundoStatus,fundoOpcoes,fundoINFO;
	public RectTransform fundoMinerpedia, botaoVoltarMenu;
	public RectTransform terraFundoMiner;
	
	void Start () {
		instance = this;

		// Camera.aspect is width over height, so portrait screens give values below 1; a 3:4
		// screen gives 0.75 and takes the last branch.
		float proporcao = Camera.main.aspect;

		if (proporcao>.57f && proporcao<.62f){
			
		}else if (proporcao>.65f && proporcao<.675f){
			
		}else if (proporcao>=.62f && proporcao<.65f){
			
		}else if (proporcao>.55f && proporcao<.57f){
			// Squeezes only the x scale of the scenery parent to 0.89, keeping its height.
			cenarioPai.transform.localScale = new Vector3(0.89f,1f,1f);
		}else if (proporcao>.74f && proporcao<.759f){
			ipad = true;
			// Each panel keeps the x of its offsets. Its bottom offset becomes 104.5 and its top
			// offset -64.5, which insets it from both ends relative to its anchors.
			float up = 104.5f, down = -64.5f, upMenu = 82.5f, downMenu = -119.5f;
			painelLojaShop.offsetMin = new Vector2(painelLojaShop.offsetMin.x,up);
			painelLojaShop.offsetMax = new Vector2(painelLojaShop.offsetMax.x,down);
			painelUpgrades.offsetMin = new Vector2(painelUpgrades.offsetMin.x,up);
			painelUpgrades.offsetMax = new Vector2(painelUpgrades.offsetMax.x,down);
			painelSeguranca.offsetMin = new Vector2(painelSeguranca.offsetMin.x,up);
			painelSeguranca.offsetMax = new Vector2(painelSeguranca.offsetMax.x,down);
			painelProducao.offsetMin = new Vector2(painelProducao.offsetMin.x,up);
			painelProducao.offsetMax = new Vector2(painelProducao.offsetMax.x,down);
			painelPersonagens.offsetMin = new Vector2(painelPersonagens.offsetMin.x,up);
			painelPersonagens.offsetMax = new Vector2(painelPersonagens.offsetMax.x,down);
			fundoMenu.offsetMin = new Vector2(fundoMenu.offsetMin.x,upMenu);
			fundoMenu.offsetMax = new Vector2(fundoMenu.offsetMax.x,downMenu);
			fundoConquista.offsetMin = new Vector2(fundoConquista.offsetMin.x,upMenu);
			fundoConquista.offsetMax = new Vector2(fundoConquista.offsetMax.x,downMenu);
			fundoStatus.offsetMin = new Vector2(fundoStatus.offsetMin.x,upMenu);
			fundoStatus.offsetMax = new Vector2(fundoStatus.offsetMax.x,downMenu);
			fundoOpcoes.offsetMin = new Vector2(fundoOpcoes.offsetMin.x,upMenu);
			fundoOpcoes.offsetMax = new Vector2(fundoOpcoes.offsetMax.x,downMenu);
			fundoINFO.offsetMin = new Vector2(fundoINFO.offsetMin.x,upMenu);
			fundoINFO.offsetMax = new Vector2(fundoINFO.offsetMax.x,downMenu);
			fundoMinerpedia.offsetMin = new Vector2(fundoMinerpedia.offsetMin.x,upMenu);
			fundoMinerpedia.offsetMax = new Vector2(fundoMinerpedia.offsetMax.x,downMenu);
			terraFundoMiner.offsetMin = new Vector2(terraFundoMiner.offsetMin.x,127);
			terraFundoMiner.offsetMax = new Vector2(terraFundoMiner.offsetMax.x,-491);
			// localPosition is set from a Vector2, so its z becomes zero.
			Vector2 temp = new Vector2(botaoVoltarMenu.localPosition.x,81f);
			botaoVoltarMenu.localPosition = temp;
		}
	}

	void Update () {
		
	}
}
