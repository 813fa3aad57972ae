/*
 * Sets up the Soomla store and Grow sync services for the game and turns real-money purchases into
 * in-game rewards. Awake keeps one copy that survives scene loads. Start wires the event handlers
 * and initializes the services. It subscribes CarregaGoods before the store initializes, so the
 * list of goods is filled as soon as the store is ready. Buy requests go through StoreInventory,
 * and the purchase event lands in Comprou.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using Soomla;
using System.Collections.Generic;
using Grow.Highway;
using Grow.Sync;

public class inicializador : MonoBehaviour {

	public static List<VirtualGood> listaGoods;
	private static Dictionary<string, int> fd;

	private void Awake(){

		// The first copy is kept as i. Later copies destroy themselves.
		if(!i){
			i = this;
			DontDestroyOnLoad(gameObject);
		}
		else{
			Destroy(gameObject);
		}

	}

	public static inicializador i = null;

	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
	{
		SoomlaUtils.LogDebug("TAG", ""+good.ID + " now has a balance of "+balance);
	}

	// Highway Event Handlers
	public void onGrowSyncInitialized() {

	}

	public void onModelSyncFinished(IList<string> modules) {
	}

	public void onStateSyncFinished(IList<string> changedComponents, IList<string> failedComponents) {
	}

	void Start () {

		DontDestroyOnLoad (gameObject);

		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		
		HighwayEvents.OnGrowSyncInitialized += onGrowSyncInitialized;
		HighwayEvents.OnModelSyncFinished += onModelSyncFinished;
		HighwayEvents.OnStateSyncFinished += onStateSyncFinished;
		GrowHighway.Initialize();

		bool getDataOnInit = true;
		bool getAppStateOnInit = true;
		Grow.Sync.GrowSync.Initialize(getDataOnInit, getAppStateOnInit);

		StoreEvents.OnSoomlaStoreInitialized += CarregaGoods;

		SoomlaStore.Initialize (new AssetStore ());

		StoreEvents.OnItemPurchased += Comprou;

	}

	public void CarregaGoods(){
		listaGoods = StoreInfo.Goods;
		for(int i = 0; i < listaGoods.Count; i++){

		}
	}

	/// <summary>
	/// Maps the product ID to an emerald grant and a shop counter slot, and each listed product
	/// also sets podeMostrarAdBanner. An unknown ID grants nothing but is still saved and reported.
	/// </summary>
	public void Comprou(PurchasableVirtualItem pvi, string id){

		switch (pvi.ID){

		case("id_60_esmeraldas"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[1]++;
			GameGlobals.globalScript.AddEsmeraldas(60); 
			break;

		case("id_200_esmeraldas"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[2]++;
			GameGlobals.globalScript.AddEsmeraldas(200); 
			break;

		case("id_500_esmeraldas"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[3]++;
			GameGlobals.globalScript.AddEsmeraldas(500); 
			break;

		case("id_1200_esmeraldas"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[4]++;
			GameGlobals.globalScript.AddEsmeraldas(1200); 
			break;

		case("id_3500_esmeraldas"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[5]++;
			GameGlobals.globalScript.AddEsmeraldas(3500); 
			break;

		case("id_remover_ads"):
			MenuBehaviour.menuScript.podeMostrarAdBanner = true;
			MenuBehaviour.menuScript.itensCompradosShop[0]++;
			break;

		}

		if(!GameGlobals.globalScript.loading){
			SaveLoad.saveLoadScript.Save ();
			SaveLoad.saveLoadScript.StatusSave();
		}

		if(UnityAnalytics.instance != null){
			UnityAnalytics.instance.AddEventoCompraItemReal(pvi.ItemId);
		}
		
	}

	/// <summary>
	/// The index is a position in StoreInfo.Goods, which is reloaded first.
	/// </summary>
	public void ComprarGood(int indiceProduto){
		CarregaGoods ();
		VirtualGood good = listaGoods[indiceProduto];
		StoreInventory.BuyItem(good.ItemId); 
	}

	/// <summary>
	/// Looks the good up by ItemId, and an unknown ID buys nothing. Without a connection, only the
	/// error popup appears.
	/// </summary>
	public void ComprarGood(string idProduto){

		if(GameController.HasConnection()){
			CarregaGoods ();
		
			VirtualGood good = null;
			for(int i = 0; i < listaGoods.Count; i++){
				if(listaGoods[i].ItemId == (idProduto)){
					good = listaGoods[i];
					break;
				}
			}
	
			if(good != null) {
				StoreInventory.BuyItem(good.ItemId); 
			}			
		}
		else{
			POPUPManager.instance.AtivaPopUpOpsGeral(true);
		}
		
	}

}
