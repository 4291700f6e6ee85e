/*
 * Starting values for a new user, kept as an asset made from the editor's Create menu; the private
 * fields are set in the Inspector, and the getters give code read-only access to them.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Definitions
{
    using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
    using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
    using UnityEngine;

    [CreateAssetMenu(fileName = "UserDefinition", menuName = "SuperSpellSaga/User/User Setup", order = 1)]
    public class UserDefinition : ADefinition
    {
        [SerializeField]
        private int startSoftCurrency = 0;
        [SerializeField]
        private int startHardCurrency = 0;
        /// <summary>
        /// These stay null until assigned in the Inspector, so StartHero and StartArea return null
        /// for an asset that never set them.
        /// </summary>
        [SerializeField]
        private CharacterDefinition startHero = null;
        [SerializeField]
        private AreaDefinition startArea = null;

        public int StartSoftCurrency { get { return this.startSoftCurrency; } }
        public int StartHardCurrency { get { return this.startHardCurrency; } }
        public CharacterDefinition StartHero { get { return this.startHero; } }
        public AreaDefinition StartArea { get { return this.startArea; } }
    }
}
