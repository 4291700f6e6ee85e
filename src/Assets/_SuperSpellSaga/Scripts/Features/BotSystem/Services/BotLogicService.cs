/*
 * Supplies the numbers that bot behaviour runs on: whether a player is busy casting, the strongest
 * cast power in play, Elo-scaled handicap values, rubberbanding multipliers and a character level
 * for a new bot. Everything is read through GlobalContext, from match models and from the match
 * category database. Results therefore depend on the current match state and on the category for
 * the given Elo.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services
{
    public class BotLogicService : IService
    {
        /// <summary>
        /// Upper bound for the levels produced by CreatePowerLevelByElo.
        /// </summary>
        private static readonly ObscuredInt MaxLevel = 15;

        /// <summary>
        /// Returns true as soon as the player is building a spell, has a non-empty spell chain or
        /// has a spell being cast; otherwise it returns false.
        /// </summary>
        public ObscuredBool IsCastingAnything(SuperSpellPlayer player, bool includeActiveSpells = true)
        {
            if (GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(player).IsBuildingSpell)
            {
                return true;
            }

            var spellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(player).CurrentSpellChain;
            if (spellChain != null && spellChain.ChainLength > 0)
            {
                return true;
            }

            var castingSpell = GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell(player);
            if (castingSpell != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the higher cast power of the spell being cast and, when includeActiveSpells is
        /// set, the active effect. A non-null spellsDefinition counts only spells it matches. With
        /// nothing present, the result is 0.
        /// </summary>
        public ObscuredInt GetCastPower(SuperSpellPlayer player, BotSpellDefinition spellsDefinition = null, bool includeActiveSpells = true)
        {
            var castPower = (ObscuredInt)0;
            SpellCastVO castingSpell = null;

            castingSpell = GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell(player);
            if (castingSpell != null)
            {
                if (spellsDefinition == null || spellsDefinition.Matches(castingSpell.Spell, castingSpell.SpellLength))
                {
                    castPower = Mathf.Max(castPower, castingSpell.CastPower);
                }
            }

            if (includeActiveSpells)
            {
                var activeSpell = GlobalContext.GetModel<IActiveSpellEffectModel>().GetActiveEffect(player);

                if (activeSpell != null)
                {
                    // As in the casting branch, the second argument of Matches is the spell length.
                    if (spellsDefinition == null || spellsDefinition.Matches(activeSpell.SpellData.Spell, activeSpell.SpellData.SpellLength))
                    {
                        castPower = Mathf.Max(castPower, activeSpell.SpellData.CastPower);
                    }
                }
            }

            return castPower;
        }

        /// <summary>
        /// Scales from zero up to max by the handicap of the Elo's match category.
        /// </summary>
        public ObscuredInt GetHandicapInt(ObscuredInt max, ObscuredInt elo)
        {
            return GetHandicapInt(0, max, elo);
        }

        public ObscuredFloat GetRubberbandingMultiplier(ObscuredInt elo)
        {
            return GlobalContext.GetModel<GameDatabaseModel>().Datbase.MatchCategoryDatabase.GetMatchCategory(elo).BotRubberbandingMultiplier;
        }

        /// <summary>
        /// Interpolates from min toward max by the category's BotHandicap, rounds, and floors the
        /// result at 0. Example: min 0, max 10 and handicap 0.3 give 3, while a negative handicap
        /// gives 0.
        /// </summary>
        private static ObscuredInt GetHandicapInt(ObscuredInt min, ObscuredInt max, ObscuredInt elo)
        {
            var handicap = GlobalContext.GetModel<GameDatabaseModel>().Datbase.MatchCategoryDatabase.GetMatchCategory(elo).BotHandicap;
            var delta = (ObscuredInt)((int)max - (int)min);
            var result = (ObscuredInt)Math.Max(Mathf.RoundToInt((int)min + (int)delta * (float)handicap), 0);
            return result;
        }

        /// <summary>
        /// Adds an offset to the category's BotPowerLevel, rounds, and clamps the result to
        /// 1..MaxLevel. With randomness, ten draws from [-1, 1] keep the one closest to zero, so
        /// offsets cluster near 0. Without randomness the offset is 0.
        /// </summary>
        public ObscuredInt CreatePowerLevelByElo(ObscuredInt elo, bool doIncludeRandomness = true)
        {
            var matchCategory = GlobalContext.GetModel<GameDatabaseModel>().Datbase.MatchCategoryDatabase.GetMatchCategory(elo);
            var diff = (ObscuredFloat)1f;

            if (doIncludeRandomness)
            {
                var tries = 10;

                for (int i = 0; i < tries; i++)
                {
                    var newDiff = (ObscuredFloat)UnityEngine.Random.Range(-1f, 1f);
                    if (Mathf.Abs(newDiff) < Mathf.Abs(diff))
                    {
                        diff = newDiff;
                    }   
                }
            }
            else
            {
                diff = (ObscuredFloat)0f;
            }

            // Example: BotPowerLevel 5 with offset -0.3 gives RoundToInt(4.7) = 5, while a rounded
            // 0 would be clamped up to 1.
            var powerLevel = (ObscuredInt)Mathf.RoundToInt(matchCategory.BotPowerLevel + diff);

            return Mathf.Clamp(powerLevel, 1, MaxLevel);
        }
    }
}
