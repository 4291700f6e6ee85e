/*
 * Friend matches reuse the PvP participant list but equalize every PhotonPlayerProfile to the
 * highest character level among them. Each such profile's deck cards are raised or lowered to that
 * same level. Profiles of other types are left unchanged.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.impl
{
    public class FriendGameModeDefinition : PvPGameModeDefinition
    {
        public override EMatchTypes MatchType
        {
            get{ return EMatchTypes.FriendMatch; }
        }

        public override List<IMatchParticipant> GetMatchParticipants()
        {
            //set the player level to the highest level
            List<IMatchParticipant> matchParticipants = base.GetMatchParticipants();
            // Starts at 0, so with no Photon profiles the second loop changes nothing.
            int maxLevel = 0;
            foreach (IMatchParticipant matchParticipant in matchParticipants)
            {
                if (matchParticipant.PlayerProfile is PhotonPlayerProfile)
                {
                    int level = (int) matchParticipant.PlayerProfile.CharacterLevel;
                    if (level > maxLevel)
                        maxLevel = level;
                }
            }
            // The maximum must be complete before any profile is changed. For example, levels 3
            // and 7 give 7 for both characters and for every card in both decks.
            foreach (IMatchParticipant matchParticipant in matchParticipants)
            {
                if (matchParticipant.PlayerProfile is PhotonPlayerProfile)
                {
                    PhotonPlayerProfile profile = matchParticipant.PlayerProfile as PhotonPlayerProfile;
                    profile.CharacterLevel = maxLevel;
                    foreach (PhotonSpellCard matchParticipantPlayerProfileDeck in profile.Deck)
                    {
                        matchParticipantPlayerProfileDeck.Level = maxLevel;
                    }
                }
            }

            return matchParticipants;
        }
    }
}
