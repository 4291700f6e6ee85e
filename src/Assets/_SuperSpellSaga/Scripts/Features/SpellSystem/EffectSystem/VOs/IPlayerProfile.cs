/*
 * Declares a read-only player profile, held mostly as anti-cheat obscured values. It carries
 * identity and player type, hero and character data, rating, area, and the spell card deck.
 */
using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	public interface IPlayerProfile
	{
		PlayerId PlayerId { get; }
		ObscuredString PlayerName { get; }

		EPlayerTypes PlayerType { get; }

		/// <summary>
		/// The hero is identified by a string, while the character definition uses an integer id
		/// together with a level.
		/// </summary>
		ObscuredString HeroId { get; }
        ObscuredInt CharacterDefinitionId { get; }
        ObscuredInt CharacterLevel { get; }

        ObscuredInt Elo { get; }
		ObscuredInt AreaId { get; }

		ISpellCardDeck Deck { get; }
	}
}
