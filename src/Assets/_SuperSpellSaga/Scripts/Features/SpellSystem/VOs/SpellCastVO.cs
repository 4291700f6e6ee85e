/*
 * Describes a single cast of a spell card by a player. It stores when the cast starts, how long it
 * lasts, its power and length, its targets, and optional typed parameters. The spell and its level
 * are read through the card. Casts compare by CastTurn. The nested Serializer writes and reads a
 * compact subset of the fields, looking up the caster and spell again when reading. The
 * DamageFilter nested in Filters keeps casts that have at least one strong enough target.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using CodeStage.AntiCheat.ObscuredTypes;

    using Common.Api;

    using Common.Entities;

    using Common.Helpers;

    using Features.Common.api;

    using Features.Common.Services;

    using Common.VOs;

    using Features.PlayerSystem.Entities;

    using global::Collections.Filtering.api;

    using GameUtilities.Communication.Registries.impl;

    using UnityUtilities.Persistence.Serializers.api;

    public class SpellCastVO : IComparable<SpellCastVO>
    {
        public readonly SuperSpellPlayer Caster;
        /// <summary>
        /// This is the source of Spell and SpellLevel. The cast does not keep its own copy of
        /// either.
        /// </summary>
        private readonly ISpellCard card;

        public readonly ObscuredInt SpellLength;

        /// <summary>
        /// This dictionary is created only when the first parameter is set, so it stays null for
        /// casts without parameters.
        /// </summary>
        private Dictionary<ESpellCastParameters, object> parameters;

        public ObscuredInt CastTurn;

        public ObscuredInt CastDurationTicks;

        public ObscuredInt CastPower;

        public bool ComboApplied;

        public List<SpellCastTargetVO> Targets;

        /// <summary>
        /// This starts as the caster and can be pointed at another player.
        /// </summary>
        public SuperSpellPlayer EffectProxy;

        public SpellCastVO(ISpellCard spellCard, SuperSpellPlayer caster, ObscuredInt castTurn, ObscuredInt castDurationTicks, ObscuredInt castPower, ObscuredInt spellLength)
        {
            this.card = spellCard;
            this.CastTurn = castTurn;
            this.CastDurationTicks = castDurationTicks;
            this.Caster = caster;
            this.Targets = new List<SpellCastTargetVO>();
            this.ComboApplied = false;
            this.CastPower = castPower;
            this.SpellLength = spellLength;
            this.EffectProxy = caster;
        }

        public ISpellEntity SpellEntity { get; set; }

        public EffectSystem.VOs.SpellDefinition Spell
        {
            get
            {
                return this.card.SpellDefinition;
            }
        }

        public ObscuredInt SpellLevel
        {
            get
            {
                return this.card.Level;
            }
        }

        /// <summary>
        /// Removing the key before adding means a later value replaces an earlier one instead of
        /// making Add throw on a duplicate key.
        /// </summary>
        public void SetSpellCastParameter(ESpellCastParameters paramter, object value)
        {
            if (this.parameters == null)
            {
                this.parameters = new Dictionary<ESpellCastParameters, object>(ESpellCastParametersComparer.Instance);
            }

            if (this.parameters.ContainsKey(paramter))
            {
                this.parameters.Remove(paramter);
            }

            this.parameters.Add(paramter, value);
        }

        public object GetSpellCastParameter(ESpellCastParameters parameter)
        {
            // This returns null only while no parameter has ever been set. Once the dictionary
            // exists, asking for a key that is absent throws KeyNotFoundException from the
            // indexer.
            return this.parameters != null ? this.parameters[parameter] : null;
        }

        /// <summary>
        /// Ordering uses CastTurn only, so casts on the same turn compare as equal.
        /// </summary>
        public int CompareTo(SpellCastVO other)
        {
            return this.CastTurn.CompareTo(other.CastTurn);
        }

        /// <summary>
        /// The clone shares the card, caster, SpellEntity and EffectProxy, and it gets its own copy
        /// of the parameter dictionary whose values are shared. ComboApplied is not copied, so it
        /// starts as false. The cloned targets have their Power reset and their CastData still
        /// refers to this original cast.
        /// </summary>
        public SpellCastVO Clone(bool includeTargets)
        {
            SpellCastVO clone = new SpellCastVO(this.card, this.Caster, this.CastTurn, this.CastDurationTicks, this.CastPower, this.SpellLength);

            clone.SpellEntity = this.SpellEntity;
            clone.EffectProxy = this.EffectProxy;

            if (this.parameters != null)
            {
                clone.parameters = new Dictionary<ESpellCastParameters, object>(this.parameters, ESpellCastParametersComparer.Instance);
            }

            if (includeTargets)
            {
                foreach (var target in this.Targets)
                {
                    clone.Targets.Add(target.Clone());
                }
            }

            return clone;
        }

        /// <summary>
        /// The byte layout is: caster PlayerId, spell Id, level, turn, duration ticks, length, and
        /// power. Targets, parameters, ComboApplied, SpellEntity and EffectProxy are not written,
        /// so a deserialized cast has its constructor defaults.
        /// </summary>
        public class Serializer : ISerializer<SpellCastVO>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();

            public void Serialize(BinaryWriter writer, SpellCastVO value)
            {
                this.playerIdSerializer.Serialize(writer, value.Caster.PlayerId);
                writer.Write(value.Spell.Id);
                writer.Write(value.SpellLevel);
                writer.Write(value.CastTurn);
                writer.Write(value.CastDurationTicks);
                writer.Write(value.SpellLength);
                writer.Write(value.CastPower);
            }

            public SpellCastVO Deserialize(BinaryReader reader)
            {
                PlayerId casterId = this.playerIdSerializer.Deserialize(reader);
                // The caster is looked up again from the player model using the stored id.
                SuperSpellPlayer caster = GlobalContext.GetModel<IPlayerModel>().GetPlayer(casterId);

                // The id is read as a 32-bit value and widened to long for the spell database
                // lookup.
                long spellId = reader.ReadInt32();
                ObscuredInt spellLevel = reader.ReadInt32();

                EffectSystem.VOs.SpellDefinition spell = GlobalContext.GetModel<GameDatabaseModel>().Datbase.SpellDatabase.GetSpell(spellId);
                // The card is rebuilt from the database definition and the stored level.
                SimpleSpellCard card = new SimpleSpellCard(spellLevel, spell);

                ObscuredInt castTurn = reader.ReadInt32();
                ObscuredInt castDurationTicks = reader.ReadInt32();
                // Length is read before power, matching the write order. The constructor takes
                // power before length, so the arguments are swapped below.
                ObscuredInt castLength = reader.ReadInt32();
                ObscuredInt castPower = reader.ReadInt32();

                SpellCastVO castVo = new SpellCastVO(card, caster, castTurn, castDurationTicks, castPower, castLength);
                return castVo;
            }
        }

        public static class Filters
        {
            /// <summary>
            /// This accepts a cast when any one target's Power is at least the minimum. A cast with
            /// no targets is rejected.
            /// </summary>
            public class DamageFilter : IFilter<SpellCastVO>
            {
                private readonly ObscuredInt minimalRequiredDamage;

                public DamageFilter(ObscuredInt minimalRequiredDamage)
                {
                    this.minimalRequiredDamage = minimalRequiredDamage;
                }

                public bool Accepts(SpellCastVO data)
                {
                    foreach (var target in data.Targets)
                    {
                        if (target.Power >= this.minimalRequiredDamage)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }
    }
}
