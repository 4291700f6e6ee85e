/*
 * Serializable store of emote definitions with a per-player emote limit that is 20 unless
 * serialized data sets another value. GetEmotes hands out the stored list itself, not a copy.
 * GetEmote searches linearly and returns the first definition whose ID matches, or null when none
 * does.
 */
using System;
using _SuperSpellSaga.Scripts.Emotes.api;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace _SuperSpellSaga.Scripts.Emotes.Emotes.impl
{
    [Serializable]
    public class EmoteDatabase : IEmoteDatabase
    {
        #region Fields

        [SerializeField]
        private List<EmoteDefinition> emotes;
        [SerializeField]
        private int maximalEmotesPerPlayer = 20;

        #endregion Fields

        #region Properties

        public int MaximalEmotesPerPlayer
        {
            get { return maximalEmotesPerPlayer; }
        }

        #endregion Properties

        #region Methods

        public List<EmoteDefinition> GetEmotes()
        {
            return emotes;
        }

        public EmoteDefinition GetEmote(long id)
        {
            for (int i = 0; i < emotes.Count; i++)
            {
                if ((long)emotes[i].ID == id)
                {
                    return emotes[i];
                }
            }

            return null;
        }

        #endregion Methods
    }
}
