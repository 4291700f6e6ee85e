/*
 * Tracks one player's pending spell casts and the cast now in progress. Casts are kept in a list
 * sorted by CastTurn. DequeueCast returns the earliest cast that is due, but not while a cooldown
 * is running. SetStartSpellCast makes a cast current and starts a three-call cooldown.
 * UpdateCastProgress then advances an integer progress counter on each call until it reaches the
 * fixed resolution. RelativeCastProgress reports that counter as a fraction from 0 to 1.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    using System.Collections.Generic;

    using CodeStage.AntiCheat.ObscuredTypes;

    using Common.Models.api;

    using GameUtilities.Communication.Registries.impl;

    using UnityEngine;

    public class PlayerCastQueue
    {
        /// <summary>
        /// Progress is kept as an integer, and a full cast equals this value. This avoids
        /// fractional accumulation.
        /// </summary>
        private static readonly ObscuredInt CastProgressResolution = 1000000;
        /// <summary>
        /// After SetStartSpellCast, this many DequeueCast calls return false before another cast
        /// can be taken.
        /// </summary>
        private static readonly ObscuredInt CastCooldownTicks = 3;

        /// <summary>
        /// The list is keyed by CastTurn, so it holds at most one cast per turn.
        /// </summary>
        private readonly SortedList<ObscuredInt, SpellCastVO> castQueue;
        private SpellCastVO castingSpell;
        private ObscuredInt castProgress = 0;
        private ObscuredInt castCooldownTick = 0;

        public PlayerCastQueue(SuperSpellPlayer owner)
        {
            this.Owner = owner;

            this.ResetCurrentCast();

            this.castQueue = new SortedList<ObscuredInt, SpellCastVO>(new ObscuredIntComparer());
        }

        public SuperSpellPlayer Owner { get; private set; }

        public SpellCastVO CastingSpell
        {
            get
            {
                return this.castingSpell;
            }
        }

        public ObscuredFloat RelativeCastProgress
        {
            get
            {
                // Example: a progress of 250000 gives 0.25. The clamp is needed because increments
                // can push progress past the resolution.
                return this.CastingSpell != null ? (ObscuredFloat)Mathf.Clamp((float)(int)this.castProgress / (int)CastProgressResolution, 0f, 1f) : (ObscuredFloat)0f;
            }
        }

        public int SpellsInQueue
        {
            get
            {
                return this.castQueue.Count;
            }
        }

        public bool IsCasting
        {
            get
            {
                return this.CastingSpell != null;
            }
        }

        public bool HasSpellInQueue
        {
            get
            {
                return this.castQueue.Count > 0;
            }
        }

        public IEnumerable<SpellCastVO> GetQueue()
        {
            return this.castQueue.Values;
        }

        public void Enqueue(SpellCastVO castVo)
        {
            // The indexer replaces any cast already queued for the same turn instead of throwing.
            this.castQueue[castVo.CastTurn] = castVo;
        }

        public bool DequeueCast(ObscuredInt turn, out SpellCastVO castVo)
        {
            // Each call made during the cooldown uses up one cooldown step, even when a cast is
            // due.
            if (this.castCooldownTick > 0)
            {
                this.castCooldownTick--;
                castVo = null;
                return false;
            }

            if (this.castQueue.Count > 0)
            {
                SpellCastVO lastVo = null;

                // This picks the cast with the smallest CastTurn that is not later than `turn`.
                // Because the keys are sorted in ascending order, the first match is kept, and
                // later matches never replace it.
                foreach (var playerSpellCastVo in this.castQueue.Values)
                {
                    if (playerSpellCastVo.CastTurn <= turn)
                    {
                        if (lastVo == null)
                        {
                            lastVo = playerSpellCastVo;
                        }
                        else
                        {
                            var turnComparison = lastVo.CastTurn.CompareTo(playerSpellCastVo.CastTurn);

                            if (turnComparison > 0)
                            {
                                lastVo = playerSpellCastVo;
                            }
                        }
                    }
                }

                if (lastVo != null)
                {
                    // Any current cast and its progress are cleared before the new cast is
                    // returned.
                    this.ResetCurrentCast();
                    castVo = lastVo;
                    this.castQueue.Remove(lastVo.CastTurn);
                    return true;
                }
            }

            castVo = null;
            return false;
        }

        public void UpdateCastProgress()
        {
            if (this.IsCasting)
            {
                // The duration is raised to at least 1 tick.
                ObscuredInt castTicks = Mathf.Max(this.castingSpell.CastDurationTicks, 1);
                // The model's result is the number of calls needed to finish the cast. Example:
                // with 4, each call adds 250000, and four calls reach 1000000. With 3, each call
                // adds 333333, three calls give 999999, and the fourth call overshoots; the clamp
                // then shows it as 1.
                ObscuredInt castSpeedMod = (ObscuredInt)GlobalContext.GetModel<ICastSpeedModifierModel>().GetModifier(this.castingSpell.Caster, castTicks);

                if (castSpeedMod > 0)
                {
                    ObscuredInt progressIncrement = (ObscuredInt)(CastProgressResolution / castSpeedMod);
                    this.castProgress += progressIncrement;
                }
                else
                {
                    // A modifier of zero or less finishes the cast at once.
                    this.castProgress = CastProgressResolution;
                }
            }
        }

        public void SetStartSpellCast(SpellCastVO spellCast)
        {
            // The old cast's progress is cleared so the new cast starts at 0.
            this.ResetCurrentCast();

            this.castingSpell = spellCast;

            this.castCooldownTick = CastCooldownTicks;
        }

        public void ResetCurrentCast()
        {
            this.castingSpell = null;
            this.castProgress = 0;
        }

        /// <summary>
        /// This lets the SortedList order ObscuredInt keys by their own CompareTo, which sorts
        /// turns in ascending order.
        /// </summary>
        private class ObscuredIntComparer : IComparer<ObscuredInt>
        {
            public int Compare(ObscuredInt x, ObscuredInt y)
            {
                return x.CompareTo(y);
            }
        }
    }
}
