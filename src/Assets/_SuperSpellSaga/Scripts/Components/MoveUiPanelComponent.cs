/*
 * Moves this object's RectTransform from a start to a target world position over Duration seconds.
 * DistanceCurve shapes progress along the straight line, and MoveUpCurve adds an upward offset
 * scaled by MoveUpDistance. The RectTransform overload waits one frame, then animates from that
 * anchor's world position to this object's own current position.
 */
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components
{
    public class MoveUiPanelComponent : MonoBehaviour
    {

        [SerializeField]
        public AnimationCurve DistanceCurve;
        [SerializeField]
        public AnimationCurve MoveUpCurve;
        [SerializeField]
        public float MoveUpDistance;

        public float Duration;
        
        public void Init(Vector2 startPosition, Vector2 targetPosition) 
        {
            StartCoroutine(RunUpdate(startPosition, targetPosition));
        }

        public void Init(RectTransform startPosition, Vector2 targetPosition)
        {
           StartCoroutine(PrepareUpdate(startPosition, targetPosition));
        }

        IEnumerator PrepareUpdate(RectTransform startAnchor, Vector2 targetPosition)
        {
            // Defers one frame before any position is read.
            yield return null;

            Vector2 startVector = startAnchor.anchoredPosition;

            yield return StartCoroutine(RunUpdate(startAnchor.position, transform.position));
        }

        IEnumerator RunUpdate(Vector3 startPosition, Vector3 targetPosition)
        {
            //Init
            var animationTransform = this.GetComponent<RectTransform>();
            float startTime = Time.time;

            do
            {
                // Example: Duration 2 and 0.5 s elapsed give progress 0.25; Clamp01 holds progress
                // at 1 when the last frame overshoots Duration.
                float linearProgress = Mathf.Clamp01((Time.time - startTime) / Duration);
                float movementProgress = DistanceCurve.Evaluate(linearProgress);
                animationTransform.position = (Vector3.Lerp(startPosition, targetPosition, movementProgress)) + (Vector3.up * MoveUpDistance * MoveUpCurve.Evaluate(linearProgress));
                yield return null;
            } while ((Time.time - startTime) <= Duration);

            // Snaps exactly onto the target after the loop, because the last evaluated frame can
            // stop short of it or still carry an upward offset.
            animationTransform.transform.position = targetPosition; 
        }
    }
}
