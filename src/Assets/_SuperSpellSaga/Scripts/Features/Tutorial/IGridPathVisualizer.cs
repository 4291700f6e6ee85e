/*
 * Declares a path visualizer that is stepped through start, per-coordinate and end enumerators.
 * Its lowercase transform property matches Component.transform, so a MonoBehaviour satisfies it
 * directly.
 */
using System.Collections;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public interface IGridPathVisualizer
    {
        Transform transform { get; }
    
        IEnumerator OnStart();
        IEnumerator OnCoordinateReached();
        IEnumerator OnEnd();
    }
}
