/*
 * Describes one currency as an editor-authored asset: its display name and description, small and
 * large icons, the reward type that links it to a player balance, a particle material, two text
 * keys for when the player cannot afford something, and a tint color. The values are set through
 * serialized private fields and exposed only through getters, so runtime code can read them but
 * not change them.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions
{
    /// <summary>
    /// Lets designers create new currency assets from the asset menu; new files default to the name
    /// "Currency_New".
    /// </summary>
    [CreateAssetMenu(fileName = "Currency_New", menuName = "SuperSpellSaga/Meta/Currency")]
    public class CurrencyDefinition : ADefinition
    {
        #region Fields

        [SerializeField]
        private string currencyName;

        [SerializeField]
        private string description;

        [SerializeField]
        private Sprite icon;

        [SerializeField]
        private Sprite largeIcon;

        /// <summary>
        /// CurrencyService.GetCurrencyAmount(CurrencyDefinition) uses this value to choose the
        /// profile balance, so it must match the currency this asset represents.
        /// </summary>
        [SerializeField]
        private ERewardType rewardType;

        [SerializeField]
        private Material particleMaterial;

        /// <summary>
        /// Key for the header of the message shown when the player lacks this currency; the asset
        /// only stores it and does not resolve it.
        /// </summary>
        [SerializeField]
        private string notEnoughHeaderKey;

        [SerializeField]
        private string notEnoughDescriptionKey;

        /// <summary>
        /// Tint associated with this currency, exposed through Color.
        /// </summary>
        [SerializeField]
        private Color color;
        #endregion


        #region Properties

        public string CurrencyName
        {
            get { return this.currencyName; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public Sprite Icon
        {
            get { return this.icon; }
        }

        public Sprite LargeIcon
        {
            get { return this.largeIcon; }
        }

        public ERewardType RewardType
        {
            get { return this.rewardType; }
        }

        public Material ParticleMaterial
        {
            get { return this.particleMaterial; }
        }

        public string NotEnoughHeaderKey
        {
            get { return this.notEnoughHeaderKey; }
        }

        public string NotEnoughDescriptionKey
        {
            get { return this.notEnoughDescriptionKey; }
        }

        public Color Color
        {
            get { return this.color; }
        }

        #endregion
    }
}
