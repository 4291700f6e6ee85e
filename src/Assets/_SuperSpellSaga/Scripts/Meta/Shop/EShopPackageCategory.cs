/*
 * Shop package categories; AreaPack is 0, the default, and Other comes last at 8.
 */
namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
    public enum EShopPackageCategory
    {
        AreaPack,
        Free,
        HCPack,
        SCPack,
        Runes,
        Spellbooks,
        IdleReward,
        FreeKeys,
        Other
    }
}
