/*
 * Buys the first area's first IAP package through ShopService with a simulated store purchase. It
 * then checks the verification, the gems granted and the purchase sent to the analytics tracker.
 * SimulatePurchase comes before PurchaseProduct, so the store already has the product id, price
 * and currency when the purchase is made. IAPVerifiedSignal hands over the verification data,
 * product and package, and Answers.LoggedPurchases is cleared first so that it holds only this
 * purchase.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Fabric.Answers;
using GameUtilities.Communication.Registries.impl;
using IAPBridge.Scripts.Store;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests.Start
{
    public class ShopTests
    {
        [Fact]
        public void InAppPurchaseTheStoreCompletesGrantsItsRewardThroughTheBackendAndIsTracked()
        {
            Answers.LoggedPurchases.Clear();
            using (var start = new GameStart())
            {
                var profile = start.LoadPlayer();
                var gemPack = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea.IAPPackages[0];
                IAPData verified = null;
                IIAPPackage verifiedPackage = null;
                Product verifiedProduct = null;
                GlobalContext.GetSignal<IAPVerifiedSignal>().AddListener((data, product, package) =>
                {
                    verified = data;
                    verifiedProduct = product;
                    verifiedPackage = package;
                });

                IAPStore.SimulatePurchase(gemPack.ProductId, 0.99m, "USD");
                GlobalContext.GetService<ShopService>().PurchaseProduct(gemPack.ProductId);
                start.Run(2f);

                // The verified package is the same object as the one bought, not a copy with the
                // same product id.
                Assert.Same(gemPack, verifiedPackage);
                Assert.Equal(IAPStore.StoreName, verified.Store);
                // The payload sent for verification is the product's receipt.
                Assert.Equal(verifiedProduct.receipt, verified.Payload);
                // Hard currency goes from the start value of 50 to 150, so the pack grants 100
                // gems.
                Assert.Equal(150, (int)profile.HardCurrency);
                // the verified purchase reaches its tracker
                Assert.Equal(new[] { gemPack.ProductId }, Answers.LoggedPurchases);
            }
        }
    }
}
