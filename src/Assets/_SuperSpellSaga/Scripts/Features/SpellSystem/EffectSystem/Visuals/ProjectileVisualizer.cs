/*
 * Launches one projectile between two players. Both positions come from character anchors and can
 * be swapped. The projectile is taken from the pool or instantiated before its flight starts. Only
 * the latest projectile is kept, so DestroyProjectile stops the one from the most recent Fire.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Common.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals
{
    [Serializable()]
    public class ProjectileVisualizer
    {
        [SerializeField]
        private bool invertFlight;

        /// <summary>
        /// Global switch; while it is true, Fire spawns nothing and leaves the current instance
        /// untouched.
        /// </summary>
        public static bool DisableProjectiles = false;

        [SerializeField]
        private EHeroAttachmentAnchors spawnAnchor;

        [SerializeField]
        private EHeroAttachmentAnchors targetAnchor;

        [SerializeField]
        private ProjectileVisualEffect projectilePrefab;
        /// <summary>
        /// Runtime-only field that Clone does not copy.
        /// </summary>
        private ProjectileVisualEffect instance;

        public ProjectileVisualizer Clone()
        {
            return new ProjectileVisualizer
            {
                spawnAnchor = spawnAnchor,
                targetAnchor = targetAnchor,
                invertFlight = invertFlight,
                projectilePrefab = projectilePrefab
            };
        }

        public void Fire(SuperSpellPlayer caster, SuperSpellPlayer target, float flyDuration)
        {
            if (DisableProjectiles)
            {
                return;
            }
            
            Vector3 src = GetPosition(caster, spawnAnchor);
            Vector3 dest = GetPosition(target, targetAnchor);

            if (invertFlight)
            {
                // Swapped after the lookup, so the projectile flies from the target's targetAnchor
                // to the caster's spawnAnchor.
                VariableSwitch.SwitchVariables(ref src, ref dest);
            }

            instance = projectilePrefab.IsPoolable
                ? GlobalContext.GetService<SpellEffectService>().GetVisualEffect(projectilePrefab)
                : Object.Instantiate(projectilePrefab);
            instance.FireSelf(src, dest, flyDuration);
        }

        public void DestroyProjectile()
        {
            if (instance != null)
            {
                instance.StopEffect();
                // Cleared afterwards, so a second call does nothing.
                instance = null;
            }
        }

        private Vector3 GetPosition(SuperSpellPlayer player, EHeroAttachmentAnchors anchor)
        {
            var playerView = GlobalContext.GetService<MatchArenaService>().GetCharacterProjector(player);
            var transformAnchor = playerView.Character.GetAnchor(anchor);
            // Without the anchor, the character's root position is used, unlike PrefabVisualizer,
            // which falls back to the effect container.
            return transformAnchor != null ? transformAnchor.transform.position : playerView.Character.transform.position;
        }
    }
}
