using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    /// <summary>
    /// Lets callers compare the damage that was intended with the damage that was actually applied,
    /// for example after shields.
    /// </summary>
    public class DamageResultVO
    {
        /// <summary>
        /// The damage which the source of the damage wants to apply.
        /// </summary>
        public ObscuredInt SourceDamage { get; set; }

        /// <summary>
        /// The amount of damage which got finally applied to the target.
        /// </summary>
        public ObscuredInt AppliedDamage { get; set; }

        /// <summary>
        /// The victim.
        /// </summary>
        public SuperSpellPlayer Target { get; set; }

        /// <summary>
        /// The caster who did the original spell casting.
        /// </summary>
        public SuperSpellPlayer DamageDealer { get; set; }
    }
}
