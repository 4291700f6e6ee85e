/*
 * Contract for a damage origin; it exposes only the category that filters and classifiers read.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources
{
	public interface IDamageSource
	{
		EDamageSourceTypes SourceType { get; }
	}
}
