/*
 * Turns a spell cast into VisualEffect instances placed in the arena, on the caster, on the
 * targets, or on both. Instantiate picks the placement. InstantiateInstance takes an instance from
 * the pooling service or creates a new one, then records and starts it.
 * InstantiateAtPlayerPosition moves the instance to a character anchor or parents it there.
 * Recorded instances stay here until DisposeInstances stops them, so spawning and despawning must
 * go through the same object.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.VisualEffects;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals
{
    [System.Serializable()]
    public class PrefabVisualizer
    {
        /// <summary>
        /// The former-name attributes let Unity load values saved under the older field names into
        /// this field.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("prefabNew")]
        [FormerlySerializedAs("prefab")]
        private VisualEffect prefabNew;

        /// <summary>
        /// Alternative prefab for the arena and for players other than the local one; when unset,
        /// prefabNew is used everywhere.
        /// </summary>
        [SerializeField]
        private VisualEffect nonLocalPrefab;

        [SerializeField]
        private bool oneShot;

        [SerializeField]
        private ESpellVisualsTargetTypes visualsTargetTypes;

        [SerializeField]
        private bool parentToCharacter;

        [SerializeField]
        private EHeroAttachmentAnchors heroAnchor;

        /// <summary>
        /// Global switch shared by every visualizer; while it is true, Instantiate spawns nothing.
        /// </summary>
        public static bool Disable = false;
        /// <summary>
        /// Every spawned instance is kept here until DisposeInstances, so instances from repeated
        /// casts accumulate.
        /// </summary>
        private readonly List<VisualEffect> instances = new List<VisualEffect>();

        public void Instantiate(SpellCastVO castData)
        {
            if (Disable)
            {
                return;
            }
            
            if (prefabNew == null)
            {
                return;
            }

            switch (visualsTargetTypes)
            {
                case ESpellVisualsTargetTypes.Arena:
                    // Arena effects belong to no player, so they use the non-local prefab when one
                    // exists and stay at the world origin.
                    InstantiateInstance(true);
                    break;
                case ESpellVisualsTargetTypes.Caster:
                    InstantiateAtPlayerPosition(castData.Caster);
                    break;
                case ESpellVisualsTargetTypes.Targets:
                    foreach (var target in castData.Targets)
                    {
                        InstantiateAtPlayerPosition(target.Player);
                    }

                    break;
                // Example: with one target this spawns two instances, the caster's first and then
                // the target's.
                case ESpellVisualsTargetTypes.All:
                    InstantiateAtPlayerPosition(castData.Caster);
                    foreach (var target in castData.Targets)
                    {
                        InstantiateAtPlayerPosition(target.Player);
                    }

                    break;
            }
        }

        public void DisposeInstances()
        {
            foreach (var visualEffect in instances)
            {
                visualEffect.StopEffect();
            }

            // Cleared after stopping, so a later call only stops instances spawned since then.
            instances.Clear();
        }

        public PrefabVisualizer Clone()
        {
            // Copies configuration only; the clone starts with an empty instance list.
            return new PrefabVisualizer
            {
                heroAnchor = heroAnchor,
                oneShot = oneShot,
                prefabNew = prefabNew,
                nonLocalPrefab = nonLocalPrefab,
                visualsTargetTypes = visualsTargetTypes,
                parentToCharacter = parentToCharacter
            };
        }

        private VisualEffect InstantiateInstance(bool useNonLocalPrefab)
        {
            VisualEffect instance;
            VisualEffect prefab = prefabNew;
            if (useNonLocalPrefab && nonLocalPrefab != null)
            {
                prefab = nonLocalPrefab;
            }

            if (prefab.IsPoolable)
            {
                var poolingService = GlobalContext.GetService<SpellEffectService>();
                instance = poolingService.GetVisualEffect<VisualEffect>(prefab);
                // A pooled instance may keep the transform from its last use, so it is reset to
                // match a freshly created one.
                instance.transform.position = Vector3.zero;
                instance.transform.rotation = Quaternion.identity;
            }
            else
            {
                instance = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            }

            instances.Add(instance);
            // The instance is started before it is positioned; InstantiateAtPlayerPosition moves
            // or parents it afterwards in the same call.
            instance.StartEffect(oneShot);
            return instance;
        }

        private void InstantiateAtPlayerPosition(SuperSpellPlayer player)
        {
            MatchArenaService arenaService = GlobalContext.GetService<MatchArenaService>();
            var playerView = arenaService.GetCharacterProjector(player);
            var anchor = playerView.Character.GetAnchor(heroAnchor);
            // Example: for the local player the argument is false and prefabNew is used; for
            // anyone else nonLocalPrefab is used when it is set.
            VisualEffect instance = InstantiateInstance(!player.IsLocalPlayer);
            Transform attachAnchor;
            if (anchor != null)
            {
                attachAnchor = anchor.transform;
            }
            else
            {
                // Characters without the requested anchor fall back to the character view's effect
                // container.
                attachAnchor = playerView.EffectContainer.transform;
            }

            if (!parentToCharacter)
            {
                instance.transform.position = attachAnchor.position;
                instance.transform.rotation = attachAnchor.rotation;
            }
            else
            {
                // With worldPositionStays false, the instance keeps its local position and
                // rotation under the anchor and moves with the character.
                instance.transform.SetParent(attachAnchor, false);
            }
        }

        public enum ESpellVisualsTargetTypes
        {
            Targets,
            Caster,
            Arena,
            All
        }
    }
}
