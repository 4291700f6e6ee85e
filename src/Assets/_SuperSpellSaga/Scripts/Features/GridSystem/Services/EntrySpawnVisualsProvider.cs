/*
 * Pools spawn visualizers by attachment type. On Start it builds one pool for each serialized
 * prefab, keyed by the prefab's AttachmentType, and Get picks the pool matching the runtime type
 * of a grid entry's attachment. Pool returns an instance to its pool, or destroys it when no pool
 * exists for its type. Get and Pool rely on Start having created the dictionary first.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using UnityEngine;
using UnityUtilities.Pooling;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services
{
	public class EntrySpawnVisualsProvider : MonoBehaviour
	{
		[SerializeField]
		private AEntrySpawnVisualizer[] prefabs;

		private Dictionary<Type, ComponentPool<AEntrySpawnVisualizer>> pools;

		#region Unity methods

		private void Start ()
		{
			pools = new Dictionary<Type, ComponentPool<AEntrySpawnVisualizer>>(prefabs.Length);
			var config = GlobalContext.GetModel<IMatchConfigurationModel>();
			var gameMode = config.GameMode;
			var gridBasedFieldConfiguration = gameMode.GridConfiguration;
		    var gridSize = gridBasedFieldConfiguration.GridSize;
			for (int i = 0; i < prefabs.Length; i++)
			{
				var targetPrefab = prefabs[i];
				var pool = new ComponentPool<AEntrySpawnVisualizer>(transform, targetPrefab, gridSize);
				// Each pool is pre-filled with one wave's worth of card visuals, taken from the
				// grid configuration.
				pool.FillPool((int)gridBasedFieldConfiguration.WaveCardCount);
				// Assigning through the indexer lets a later prefab with the same AttachmentType
				// replace an earlier pool.
				pools[targetPrefab.AttachmentType] = pool;
			}
		}

		#endregion Unity methods

		#region Public methods

		public AEntrySpawnVisualizer Get(IGridEntry entry)
		{
			ComponentPool<AEntrySpawnVisualizer> pool;

			// The lookup uses the attachment's exact runtime type, so a subclass only finds a pool
			// registered for that subclass itself.
			if (entry != null && entry.Attachment != null && pools.TryGetValue(entry.Attachment.GetType(), out pool))
			{
				var result = pool.Get();
				return result;
			}

			return null;
		}

		public void Pool(AEntrySpawnVisualizer instance)
		{
		    if (instance == null) return;
		    ComponentPool<AEntrySpawnVisualizer> pool;
		    if (pools.TryGetValue(instance.AttachmentType, out pool))
		    {
		        pool.Pool(instance);
		    }
		    else
		    {
		        Destroy(instance.gameObject);
		    }
		}

		#endregion Public methods
	}
}
