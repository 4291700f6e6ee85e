/*
 * Declares a participant that exposes a player profile and creates a SuperSpellPlayer.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities
{
	public interface IMatchParticipant
	{
		IPlayerProfile PlayerProfile { get; }
		SuperSpellPlayer Create();
	}
}
