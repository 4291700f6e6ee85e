/*
 * Makes each visualizer by instantiating a new copy of the prefab at the world origin with no
 * rotation.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class PrefabVisualizerFactory: IVisualizerFactory
	{
		private readonly VisualizerComponent prefab;

		public PrefabVisualizerFactory(VisualizerComponent prefab)
		{
			this.prefab = prefab;
		}

		public IVisualizer CreateVisualizer()
		{
			return GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		}
	}
}
