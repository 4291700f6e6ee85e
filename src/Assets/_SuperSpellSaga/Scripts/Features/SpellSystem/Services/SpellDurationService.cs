/*
 * Turns enum speed and duration categories into tick counts, using tables in the injected
 * SpellDurationDefinitions. Each getter looks up its key in the matching table and passes 0 to
 * GetOrDefault as the fallback, so a category absent from the tables yields zero ticks instead of
 * an error.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers;
using ClassExtensions.Extensions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services
{
	public class SpellDurationService : IService
	{
		private readonly SpellDurationDefinitions definitions;

		public SpellDurationService(SpellDurationDefinitions definitions)
		{
			this.definitions = definitions;
		}

		public ObscuredInt GetCastTicks(ECastSpeeds castSpeed)
		{
			return definitions.CastSpeeds.GetOrDefault(castSpeed, 0);
		}

		public ObscuredInt GetExecutionTicks(ESpellExecutionSpeeds executionSpeed)
		{
			return definitions.ExecutionSpeeds.GetOrDefault(executionSpeed, 0);
		}

		public ObscuredInt GetStatusEffectTicks(EActiveSpellEffectDurations statusEffectDuration)
		{
			return definitions.StatusEffectDurations.GetOrDefault(statusEffectDuration, 0);
		}

		public ObscuredInt GetTokenLifeTimeTicks(ETokenLifeTimes tokenLifeTime)
		{
			return definitions.TokenLifeTimes.GetOrDefault(tokenLifeTime, 0);
		}
	}
}
