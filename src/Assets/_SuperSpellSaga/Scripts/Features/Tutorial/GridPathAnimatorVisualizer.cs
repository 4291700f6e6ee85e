/*
 * Base component whose three hook coroutines each wait one frame. Subclasses override OnStart,
 * OnCoordinateReached or OnEnd to animate path events.
 */
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class GridPathAnimatorVisualizer : MonoBehaviour
    {
        public virtual IEnumerator OnStart()
        {
            yield return null;
        }

        public virtual IEnumerator OnCoordinateReached()
        {
            yield return null;
        }
        
        public virtual IEnumerator OnEnd()
        {
            yield return null;
        }
    }
}
