using System;
using System.Collections.Generic;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
	/// <summary>
	/// Maps data types to visualizer prefabs and creates instances on request. The lookup uses the
	/// exact Type passed in, so a prefab registered for a base type is not found for a subtype.
	/// </summary>
	public class VisualizerFactory<TVisualizer>
		where TVisualizer : Component
	{
		#region Variables

		private readonly Dictionary<Type, TVisualizer> visualizerPrefabs;
		
		#endregion

		#region Constructors

		public VisualizerFactory()
		{
			visualizerPrefabs = new Dictionary<Type, TVisualizer>();
		}

		#endregion
		
		#region Interface
        
		public void RegisterVisualizer<T>(TVisualizer visualizerPrefab)
		{
			// Uses the indexer, so registering the same type again replaces the earlier prefab
			// instead of throwing.
			visualizerPrefabs[typeof(T)] = visualizerPrefab;
		}

		public virtual TVisualizer CreateVisualizer<T>()
		{
			return CreateVisualizer(typeof(T));
		}

		/// <summary>
		/// An unregistered type is logged as an error and returns null, so callers must handle
		/// null. For example, after RegisterVisualizer&lt;ManaEntryAttachment&gt;(p),
		/// CreateVisualizer&lt;ManaEntryAttachment&gt;() returns a new instance of p.
		/// </summary>
		public virtual TVisualizer CreateVisualizer(Type dataType)
		{
			if (visualizerPrefabs.TryGetValue(dataType, out var visualizerPrefab))
			{
				TVisualizer visualizer = UnityEngine.Object.Instantiate(visualizerPrefab);
				return visualizer;
			}

			Debug.LogError($"[VisualizerFactory] Entry type '{dataType.Name}' not supported!");
			return null;
		}
		
		#endregion
	}
}
