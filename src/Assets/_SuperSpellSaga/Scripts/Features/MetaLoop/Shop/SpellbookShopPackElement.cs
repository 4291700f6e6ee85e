/*
 * Replaces the direct purchase of a spellbook pack with a details dialog, passing the pack as a
 * ShopPackageDefinition; the `as` cast hands the dialog null if the pack is any other type.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop
{
    public class SpellbookShopPackElement : ShopPackElement
    {
        protected override void Buy()
        {
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<ShopSpellbookDetailsDialog>(new ShopSpellbookContext()
            {
                ShopPackage = ShopPackage as Assets._SuperSpellSaga.Scripts.Meta.Definitions.ShopPackageDefinition
            });
        }
    }
}
