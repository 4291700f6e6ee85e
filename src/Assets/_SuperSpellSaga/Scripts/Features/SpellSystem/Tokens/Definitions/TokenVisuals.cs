/*
 * Serializable set of token visuals: an icon sprite plus foreground and background transforms,
 * exposed read-only to TokenDefinition.Visuals.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [Serializable]
    public class TokenVisuals
    {
        [SerializeField]
        private Sprite icon;
        
        [SerializeField]
        private Transform foregroundVisuals;
        
        [SerializeField]
        private Transform backgroundVisuals;

        public Sprite Icon
        {
            get { return this.icon; }
        }

        public Transform ForegroundVisuals
        {
            get { return this.foregroundVisuals; }
        }

        public Transform BackgroundVisuals
        {
            get { return this.backgroundVisuals; }
        }
    }
}
