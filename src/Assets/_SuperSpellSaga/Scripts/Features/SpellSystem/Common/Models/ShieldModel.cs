/*
 * Keeps, for each player, a list of the shields currently in effect. Callers add and remove shield
 * instances, ask whether any remain, or pick the one with the highest power. A player's list is
 * created on their first added shield and is never deleted, so a player whose shields were all
 * removed keeps an empty list.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models
{
    public class ShieldModel : IModel
    {
        private readonly Dictionary<SuperSpellPlayer, List<ActiveShield>> shields;

        public ShieldModel()
        {
            shields = new Dictionary<SuperSpellPlayer, List<ActiveShield>>();
        }

        public void AddShield(SuperSpellPlayer player, ActiveShield shield)
        {
            if(!shields.TryGetValue(player, out var entries))
            {
                entries = new List<ActiveShield>();
                shields.Add(player, entries);
            }

            entries.Add(shield);
        }

        /// <summary>
        /// Does nothing if the player never had a shield. Removal matches the same instance, since
        /// ActiveShield does not override Equals.
        /// </summary>
        public void RemoveShield(SuperSpellPlayer player, ActiveShield shield)
        {
            if (shields.TryGetValue(player, out var entries))
            {
                entries.Remove(shield);
            }
        }

        public bool HasActiveShield(SuperSpellPlayer player)
        {
            if (shields.TryGetValue(player, out var entries))
            {
                return entries.Count > 0;
            }
            return false;
        }

        public ActiveShield GetStrongestShield(SuperSpellPlayer player)
        {
            if(shields.TryGetValue(player, out var entries))
            {
                ActiveShield strongestShield = null;
                foreach (var candidate in entries)
                {
                    // Strict greater-than keeps the earliest added shield on ties: powers 5, 8, 8
                    // return the first 8. An empty list yields null.
                    if (strongestShield == null || candidate.ShieldPower > strongestShield.ShieldPower)
                    {
                        strongestShield = candidate;
                    }
                }
                return strongestShield;
            }
            return null;
        }
    }
}
