/*
 * Asset that describes one emote: its id, icon, playable prefab and the contexts it fits, which
 * ShowMatchEmoteContextCommand checks through HasContext.
 */
using System;
using _SuperSpellSaga.Scripts.Features.Emotes;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using GameUtilities.Communication.Registries.impl;

namespace _SuperSpellSaga.Scripts.Emotes {

    // Holds the definition of emotes and respective configurations

    [CreateAssetMenu(fileName = "Emote_EmoteName", menuName = "SuperSpellSaga/Emote", order = 1)]
    public class EmoteDefinition : ScriptableObject {

        public enum EmoteContext {
            HELLO,
            POSITIVE,
            NEGATIVE
        }

        /// <summary>
        /// The initial value comes from the clock's tick count when the object is constructed, so
        /// assets created at different moments start with different ids.
        /// </summary>
        public ObscuredLong ID = DateTime.Now.Ticks;

        [SerializeField]
        private Sprite icon;
        public Sprite Icon { get { return icon; } }

        [SerializeField]
        private PlayableComponent emoteComponent;
        public PlayableComponent EmotePrefab { get { return emoteComponent; } }

        [SerializeField]
        private EmoteContext[] context;
        public EmoteContext[] Context { get { return context; } }


        /// <summary>
        /// Linear scan of the configured contexts; an empty array matches nothing.
        /// </summary>
        public bool HasContext(EmoteContext emoteContext) {
            foreach (EmoteContext uContext in context) {
                if (uContext == emoteContext) {
                    return true;
                }
            }

            return false;
        }

    }
}
