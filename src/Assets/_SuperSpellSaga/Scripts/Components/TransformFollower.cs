using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components
{
    /// <summary>
    /// Keeps this object at its target's position each frame, after the target has moved; with no
    /// target it stays where it is.
    /// </summary>
    public class TransformFollower : MonoBehaviour
    {
        public Transform Target;

        private void LateUpdate()
        {
            if (Target != null)
            {
                transform.position = Target.position;
            }
        }
    }
}
