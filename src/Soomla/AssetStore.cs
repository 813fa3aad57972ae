/*
 * Declares the in-app catalog for Soomla: five emerald bundles and an ad removal purchase, each a
 * single-use virtual good bought through the platform market. The static goods are built once with
 * their product ids and listed prices. GetGoods hands all six to the store, while the currency,
 * pack and category lists are empty.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla
{
    /**
     * This class defines our game's economy and the assets that are already introduced.
    */
    public class AssetStore : IStoreAssets
    {
        /// <summary>
        /// Product ids must match those registered in the app stores; MarketItem pairs each one
        /// with its listed price.
        /// </summary>
        public const string ESMERALDAS_60_IDLOJA = "esmeraldas_60_vg";
        public const string ESMERALDAS_200_IDLOJA = "esmeraldas_200_vg";
        public const string ESMERALDAS_500_IDLOJA = "esmeraldas_500_vg";
        public const string ESMERALDAS_1200_IDLOJA = "esmeraldas_1200_vg";
        public const string ESMERALDAS_3500_IDLOJA = "esmeraldas_3500_vg";
        public const string REMOVER_ADS = "remover_ads_vg";

        public static AssetStore assetsScript;

        /// <summary>
        /// Arguments are the display name, the description, the Soomla item id and the purchase
        /// type. The emerald amount appears only in the text, so granting emeralds happens outside
        /// this class.
        /// </summary>
        public static VirtualGood Esmeraldas_60 = new SingleUseVG("60 Esmeraldas", "Receba 60 Esmeraldas", "id_60_esmeraldas",
            new PurchaseWithMarket(new MarketItem(ESMERALDAS_60_IDLOJA, 1.99))
        );

        public static VirtualGood Esmeraldas_200 = new SingleUseVG("200 Esmeraldas", "Receba 200 Esmeraldas", "id_200_esmeraldas",
            new PurchaseWithMarket(new MarketItem(ESMERALDAS_200_IDLOJA, 4.99))
        );

        public static VirtualGood Esmeraldas_500 = new SingleUseVG("500 Esmeraldas", "Receba 500 Esmeraldas", "id_500_esmeraldas",
            new PurchaseWithMarket(new MarketItem(ESMERALDAS_500_IDLOJA, 9.99))
        );

        public static VirtualGood Esmeraldas_1200 = new SingleUseVG("1200 Esmeraldas", "Receba 1200 Esmeraldas", "id_1200_esmeraldas",
            new PurchaseWithMarket(new MarketItem(ESMERALDAS_1200_IDLOJA, 19.99))
        );

        public static VirtualGood Esmeraldas_3500 = new SingleUseVG("3500 Esmeraldas", "Receba 3500 Esmeraldas", "id_3500_esmeraldas",
            new PurchaseWithMarket(new MarketItem(ESMERALDAS_3500_IDLOJA, 49.99))
        );

        public static VirtualGood Remover_Ads = new SingleUseVG("Remover Ads", "Remova as propagandas do jogo.", "id_remover_ads",
            new PurchaseWithMarket(new MarketItem(REMOVER_ADS, 0.99))
        );

        /// <summary>
        /// Returned to Soomla as the version of these asset definitions.
        /// </summary>
        public int GetVersion()
        {
            return 10;
        }

        /// <summary>
        /// Empty, so emeralds are not a Soomla currency and the store holds no currency balance for
        /// them.
        /// </summary>
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] {};
        }

        public VirtualGood[] GetGoods()
        {
            // A new good must be declared above and also listed in this array, or the store never
            // receives it.
            return new VirtualGood[] {Esmeraldas_60, Esmeraldas_200, Esmeraldas_500, Esmeraldas_1200, Esmeraldas_3500, Remover_Ads};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] {};
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] {};
        }
    }
}
