using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    public class DealDamageVO
    {
        private DealDamageVO()
        {
        }

        /// <summary>
        /// The caster who initiated the original spell casting (s.e. M.A.D.!).
        /// If NULL, the damage was dealt by a Token.
        /// </summary>
        public SuperSpellPlayer DamageDealer { get; set; }

        /// <summary>
        /// The player who gets damaged.
        /// </summary>
        public SuperSpellPlayer Target { get; set; }

        /// <summary>
        /// The amount of damage which will be applied.
        /// </summary>
        public ObscuredInt Damage { get; set; }

        public IDamageSource Source { get; set; }

        /// <summary>
        /// This is the only way to build an instance, because the constructor is private.
        /// </summary>
        public static DealDamageVO Create(SuperSpellPlayer damageDealer, SuperSpellPlayer target, ObscuredInt damage, IDamageSource source)
        {
            return new DealDamageVO
            {
                DamageDealer = damageDealer,
                Target = target,
                Damage = damage,
                Source = source
            };
        }
    }
}
