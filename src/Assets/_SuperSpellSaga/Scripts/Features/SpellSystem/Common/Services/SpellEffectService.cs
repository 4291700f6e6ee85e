/*
 * Maps spell definitions to their sequence assets and hands out pooled visual effect instances.
 * Sequences are meant to be registered ahead of use with RegisterSequence. A lookup miss logs a
 * warning, loads the asset from Resources by the spell's SequenceAssetPath, and caches it, so the
 * warning appears once per spell. Effects come from PrefabPool, with a warning when the pool is
 * missing or empty, after which Get is still called.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services
{
	public class SpellEffectService : IService
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SpellEffectService));

		private readonly Dictionary<SpellDefinition, SpellSequenceDefinition> spellSequences;

		public SpellEffectService()
		{
			spellSequences = new Dictionary<SpellDefinition, SpellSequenceDefinition>();
		}

		public SpellSequenceDefinition GetSequence(SpellDefinition spell)
		{
			if (!spellSequences.TryGetValue(spell, out var sequence))
			{
				LOGGER.LogWarning("Spell Sequence of '{0}' was not preloaded!", spell.Description.Name);
				sequence = Resources.Load<SpellSequenceDefinition>(spell.SequenceAssetPath);
				// The result is cached even if Resources.Load found nothing and returned null, so
				// later calls return null without loading again.
				spellSequences.Add(spell, sequence);
			}
			return sequence;
		}

		public CastEffectVisualizer GetCastVisualizer(SpellDefinition spell, SuperSpellPlayer player)
		{
			var sequence = GetSequence(spell);
			// Remote players use NonLocalCastVisuals when it is set. Local players, and remote
			// players without it, get CastVisuals.
			if (!player.IsLocalPlayer && sequence.NonLocalCastVisuals != null)
			{
				return sequence.NonLocalCastVisuals;
			}
			return sequence.CastVisuals;
		}

		public T GetVisualEffect<T>(T prefab)
			where T : Component
		{
			if (prefab == null)
			{
				LOGGER.LogError("Prefab is null!");
				return null;
			}
			// Goes through the GameObject overload for its pool checks and logging, then takes
			// component T from the instance.
			var instance = GetVisualEffect(prefab.gameObject);
			return instance.GetComponent<T>();
		}

		public void RegisterSequence(SpellDefinition spell, SpellSequenceDefinition sequence)
		{
			// Indexer assignment replaces an earlier registration for the same spell instead of
			// throwing.
			spellSequences[spell] = sequence;
		}

		public GameObject GetVisualEffect(GameObject prefab)
		{
			if (prefab == null)
			{
				LOGGER.LogError("Prefab is null!");
				return null;
			}
			// The count is read only to choose a warning; PrefabPool.Get runs whatever it is.
			var pooled = PrefabPool.GetPooledInstanceCount(prefab);
			if (pooled == 0)
			{
				if (PrefabPool.HasPool(prefab))
				{
					LOGGER.LogWarning("Pool for '{0}' available but empty!", prefab.name);
				}
				else
				{
					LOGGER.LogWarning("No pool available for '{0}'!", prefab.name);
				}
			}
			var instance = PrefabPool.Get(prefab);
			return instance;
		}
	}
}
