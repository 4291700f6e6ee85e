/*
 * Pools destruction visualizers by mana type. Start builds one pool for each serialized prefab,
 * keyed by its ManaType, and pre-fills it with three instances. Get takes an instance from the
 * matching pool, parents it under this object and resets its scale, or returns null for an unknown
 * mana type. Pool sends an instance back to the pool for its ManaType.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using UnityEngine;
using UnityUtilities.Pooling;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
	public class EntryDestructionVisualsProvider : MonoBehaviour
	{
		[SerializeField]
		private EntryDestructionVisualizer[] prefabs;

		private Dictionary<ManaDefinition, ComponentPool<EntryDestructionVisualizer>> pools;

		#region Unity methods

		private void Start ()
		{
			pools = new Dictionary<ManaDefinition, ComponentPool<EntryDestructionVisualizer>>(prefabs.Length);
			var config = GlobalContext.GetModel<IMatchConfigurationModel>();
			var gameMode = config.GameMode;
			var gridBasedFieldConfiguration = gameMode.GridConfiguration;
		    var gridSize = gridBasedFieldConfiguration.GridSize;
			for (int i = 0; i < prefabs.Length; i++)
			{
				var targetPrefab = prefabs[i];
				var pool = new ComponentPool<EntryDestructionVisualizer>(transform, targetPrefab, gridSize);
				pool.FillPool(3);
				// Dictionary.Add throws if two prefabs share a ManaType, unlike the indexer, which
				// would overwrite.
				pools.Add(targetPrefab.ManaType, pool);
			}
		}

		#endregion Unity methods

		#region Public methods

		public EntryDestructionVisualizer Get(ManaDefinition manaType)
		{
			ComponentPool<EntryDestructionVisualizer> pool;

			if (pools.TryGetValue(manaType, out pool))
			{
				var result = pool.Get();
				// Passing false keeps the instance's local position, rotation and scale values
				// relative to this object rather than preserving its world placement; the scale is
				// then forced back to one.
				result.transform.SetParent(this.transform, false);
				result.transform.localScale = Vector3.one;
				return result;
			}

			return null;
		}

		public void Pool(EntryDestructionVisualizer instance)
		{
			// The indexer throws when no pool exists for the instance's ManaType.
			pools[instance.ManaType].Pool(instance);
		}

		#endregion Public methods
	}
}
