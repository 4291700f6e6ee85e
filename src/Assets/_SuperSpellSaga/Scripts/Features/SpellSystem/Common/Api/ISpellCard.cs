/*
 * Declares a deck card tied to a SpellDefinition and a level. Because it is equatable with other
 * spell cards, an implementation's Equals must stay consistent with its GetHashCode.
 */
using System;

using UtilityTester.CardDeckSystem.api;

using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api
{
	public interface ISpellCard : ICard, IEquatable<ISpellCard>
    {
        SpellDefinition SpellDefinition { get; }
        ObscuredInt Level { get; }
    }
}
