/*
 * Fires a projectile visual from the caster to each target and waits flyTicks of match time. Then,
 * for each target, it runs a fresh clone of TargetReachedEffect on a cast copy that holds only
 * that target and has that target as EffectProxy. It finishes once every per-target clone has
 * reported completion. The cast stored by Execute is read later by OnDestinationReached, IsAlive
 * and GetDamage, so those rely on Execute having run first.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl
{
    public class ProjectileSpawnerSpellEffect : ASpellEffect
    {
        private readonly ObscuredInt flyTicks;
        protected readonly ProjectileVisualizer visualizer;
        private SpellCastVO castVo;

        public ProjectileSpawnerSpellEffect(ObscuredInt flyTicks, ProjectileVisualizer visualizer, ISpellEffect targetReachedEffect)
        {
            this.flyTicks = flyTicks;
            this.visualizer = visualizer;
            TargetReachedEffect = targetReachedEffect;
        }

        public ISpellEffect TargetReachedEffect { get; set; }

        /// <summary>
        /// True while the stored cast still lists at least one target.
        /// </summary>
        public bool IsAlive { get { return castVo.Targets.Count > 0; } }

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            this.castVo = castVo;
            // The visual flight time comes from the tick service's time until flyTicks ahead, so
            // the animation matches the delayed hit scheduled below.
            var flyDuration = (float)GlobalContext.GetService<MatchTickService>().GetTimeTilFutureTick(flyTicks);
            GlobalContext.GetService<MatchLogger>().Log("Starting projectile with ticks = {0}/{1},", flyTicks, flyDuration);
            foreach (var targetVo in castVo.Targets)
            {
                visualizer.Fire(castVo.Caster, targetVo.Player, flyDuration);
            }
            // The hit is scheduled on the same flyTicks horizon that set the visual duration.
            GlobalContext.GetService<MatchTickService>().DelayCall(flyTicks, OnDestinationReached);
        }

        /// <summary>
        /// Number of per-target effect clones that have not finished yet; set in
        /// OnDestinationReached and decremented in OnProjectileEffectFinished.
        /// </summary>
        private int runningSpellEffectCount;

        private void OnDestinationReached()
        {
            // The counter is set to the full target count before any clone runs, so a clone that
            // finishes at once cannot drop it to zero early. With no targets, FinishExecution is
            // called directly after the projectile is destroyed.
            runningSpellEffectCount = castVo.Targets.Count;
            foreach (var target in castVo.Targets)
            {
                var targetReachedEffectInstance = TargetReachedEffect.Clone();
                // The copy receives only this target, and its EffectProxy is the hit player, so
                // each reached effect sees a single target.
                var castVoInstance = castVo.Clone(false);
                castVoInstance.Targets.Add(target);
                castVoInstance.EffectProxy = target.Player;
                // The listener is attached before Execute, so a clone that finishes synchronously
                // still decrements the counter.
                targetReachedEffectInstance.ExecutionFinishedSignal.AddListenerOnce(OnProjectileEffectFinished);
                targetReachedEffectInstance.Execute(castVoInstance);
            }
            // The projectile visual is removed only after every per-target effect has been
            // started.
            visualizer.DestroyProjectile();
            if (castVo.Targets.Count == 0)
                FinishExecution();
        }

        #endregion

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            // The copy gets its own visualizer and its own reached-effect template, so firing one
            // copy does not touch another's visuals.
            return new ProjectileSpawnerSpellEffect(flyTicks, visualizer.Clone(), TargetReachedEffect.Clone());
        }

        /// <summary>
        /// Returns the Power of the first target entry for that player, or 0 when the player is not
        /// among the stored cast's targets.
        /// </summary>
        public ObscuredInt GetDamage(SuperSpellPlayer target)
        {
            foreach (var targetVo in castVo.Targets)
            {
                if (targetVo.Player == target)
                {
                    return targetVo.Power;
                }
            }
            return 0;
        }

        #endregion

        void OnProjectileEffectFinished(ISpellEffectResult spellEffectResult)
        {
            // With 3 targets the counter starts at 3 and the effect finishes on the third report.
            --runningSpellEffectCount;
            if(runningSpellEffectCount <= 0)
                FinishExecution();
        }
    }
}
