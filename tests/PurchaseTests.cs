/*
 * Tests for in-app purchases. The six crystal packs pay only when the test purchasing module
 * reports payment. Removing ads hides its button, gives banners zero size and stops interstitials
 * in later runs too. There is no restore button, and an unknown product gives nothing. Packs pairs
 * each button's product id with the crystals it must add.
 */
using System.Reflection;
using OBTAVEL.ADS;
using OBTAVEL.IAP;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class PurchaseTests : GameOneTest
    {
        static readonly (string sku, int crystals)[] Packs =
            { ("SKU_COINS10", 10), ("SKU_COINS25", 25), ("SKU_COINS60", 60), ("SKU_COINS150", 150), ("SKU_COINS400", 400), ("SKU_COINS1000", 1000) };

        [Fact]
        public void ACrystalPackGivesItsCrystalsOnlyWhenPaid()
        {
            LoadGame();
            Play("click CrystalShopButton");
            int crystals = C_GameData.m_BearCry;
            // With TestPaid false every click fails, crystals stay as they were, and the not-paid
            // line prints the id in lower case.
            foreach (var (sku, _) in Packs) Play("click " + sku);
            Assert.Equal(crystals, C_GameData.m_BearCry);
            Assert.Contains("[purchase] sku_coins1000 not paid", Output.ToString());

            StandardPurchasingModule.TestPaid = true;
            foreach (var (sku, pack) in Packs)
            {
                crystals = C_GameData.m_BearCry;
                Play("click " + sku);
                Assert.Equal(crystals + pack, C_GameData.m_BearCry);
                Assert.True(Find(sku).activeSelf);
                // After payment the button stays and the product does not count as purchased, so
                // each pack can be bought again.
                Assert.False(BillingManager.IsProductPurchased(sku));
            }
        }

        [Fact]
        public void RemovedAdsStayRemovedAndTheirButtonHides()
        {
            try
            {
                LoadGame();
                Bear(6, 0, 0);
                StandardPurchasingModule.TestPaid = true;
                Play("click CrystalShopButton", "click RemoveAds");
                Assert.False(ManagerGoogle.IsAdmobEnabled());
                // Find throws ArgumentException when no object has the name, which shows that the
                // button is gone.
                Assert.Throws<System.ArgumentException>(() => Find("RemoveAds"));
                Assert.Equal(Vector2.zero, ManagerGoogle.GetBannerSizeInPX());
                Play("click Era2", "wait 1");
                Assert.DoesNotContain("[ad] interstitial", Output.ToString());
                // The next run remembers it.
                Load("GameOne");
                Play("click CrystalShopButton");
                Assert.Throws<System.ArgumentException>(() => Find("RemoveAds"));
                Assert.True(BillingManager.IsProductPurchased(Products.SKU_ADMOB));
                Assert.Equal(Vector2.zero, ManagerGoogle.GetBannerSizeInPX());
            }
            finally
            {
                // ManagerGoogle keeps its networks for the whole process: the other tests want ads.
                var networks = (IAdProvider[])typeof(ManagerGoogle).GetField("providers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Runs even when an assertion fails, so the ads come back on. Each provider is
                // cast to AdProviderBase to reach EnableAds.
                foreach (OBTAVEL.AdProviderBase network in networks) network.EnableAds();
            }
        }

        [Fact]
        public void RestoringPurchasesIsNotOfferedOnAndroid()
        {
            LoadGame();
            Play("click CrystalShopButton");
            Assert.True(Find("SKU_COINS10").activeSelf);
            Assert.Throws<System.ArgumentException>(() => Find("RestorePurchases"));
        }

        [Fact]
        public void AnUnknownProductIsNotSold()
        {
            LoadGame();
            StandardPurchasingModule.TestPaid = true;
            int crystals = C_GameData.m_BearCry;
            // An unknown id sells nothing: crystals stay, no purchase line prints, and its
            // lower-case lookup gives Products.Empty.
            BillingManagerBase.Purchase("SKU_COINS5000");
            Assert.Equal(crystals, C_GameData.m_BearCry);
            Assert.DoesNotContain("[purchase] ", Output.ToString());
            Assert.Equal(Products.Empty, BillingManager.GetProduct("sku_coins5000"));
        }
    }
}
