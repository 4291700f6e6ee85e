/*
 * A player profile for a bot opponent. Its player type and hero id are fixed, and its other fields
 * are set by whoever creates it.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	public class BotPlayerProfile : IPlayerProfile
	{
		public PlayerId PlayerId { get; set; }
		public ObscuredString PlayerName { get; set; }
		public EPlayerTypes PlayerType => EPlayerTypes.Bot;
		public ObscuredInt Elo { get; set; }
		/// <summary>
		/// Every bot reports the same hero id, "Bot", and assignments cannot change it.
		/// </summary>
		public ObscuredString HeroId => "Bot";
		public ObscuredInt CharacterDefinitionId { get; set; }
		public ObscuredInt CharacterLevel { get; set; }
		public ObscuredInt AreaId { get; set; }
		public ISpellCardDeck Deck { get; set; }
		/// <summary>
		/// Holds the bot's definition in addition to the fields from IPlayerProfile.
		/// </summary>
		public BotDefinition BotDefinition { get; set; }
	}
}
