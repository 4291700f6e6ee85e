/*
 * Unity asset describing one token: its text, visuals, mana type, lifetime, consumable flag,
 * effect asset and meta tags. Read-only properties expose the settings. InstaniateEffect asks the
 * linked effect asset for a new effect, and the HasMeta overloads test tags against the stored
 * metaInformation list.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "Token_", menuName = "SuperSpellSaga/Tokens/Token", order = 1)]
    public class TokenDefinition : ADefinition
    {
        [SerializeField]
        private TokenDescription description;
        
        [SerializeField]
        private TokenVisuals visuals;
		
        [SerializeField]
        private ManaDefinition manaType;
        
        [SerializeField]
        private ETokenLifeTimes lifeTime;
        
        /// <summary>
        /// New tokens are non-consumable unless set otherwise in the inspector.
        /// </summary>
        [SerializeField]
        private ObscuredBool isConsumable = (ObscuredBool) false;
        
        [SerializeField]
        private ATokenEffectDefinition effectDefinition;

        /// <summary>
        /// FormerlySerializedAs makes Unity load data stored under the field name metaInformation2
        /// into this field.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("metaInformation2")]
        private List<EEffectMetaInformation> metaInformation;

        public TokenDescription Description
        {
            get { return this.description; }
        }

        public TokenVisuals Visuals
        {
            get { return this.visuals; }
        }

        public ManaDefinition ManaType
        {
            get { return this.manaType; }
        }

        public ETokenLifeTimes LifeTime
        {
            get { return this.lifeTime; }
        }

        public ObscuredBool IsConsumable
        {
            get { return this.isConsumable; }
        }

        /// <summary>
        /// Requires effectDefinition to be assigned. Each definition's GetEffect shown here builds
        /// a new effect, so every call yields a separate instance.
        /// </summary>
        public ITokenEffect InstaniateEffect( )
        {
            return this.effectDefinition.GetEffect( );
        }

        /// <summary>
        /// All-of test: returns false at the first required tag that is missing, and true for an
        /// empty list. With required {A, B} and stored {A}, it returns false on B.
        /// </summary>
        public bool HasMeta( List<EEffectMetaInformation> requiredMetaInformation )
        {
            foreach( EEffectMetaInformation information in requiredMetaInformation )
            {
                if( !this.metaInformation.Contains( information ) )
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasMeta( EEffectMetaInformation requiredMetaInformation )
        {
            return this.metaInformation.Contains( requiredMetaInformation );
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy.
        /// </summary>
        public IEnumerable<EEffectMetaInformation> GetMetaInformation( )
        {
            return this.metaInformation;
        }
    }
}
