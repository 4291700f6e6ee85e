/*
 * Base for components that use a coroutine to move a target transform from a start position to an
 * end position over a duration, in either local or world space. StartMove stops any running move,
 * snaps the transform to the start, then each frame passes a progress value clamped to the 0 to 1
 * range to the subclass's UpdateMover, which computes and writes the position. IsMoving tracks
 * whether that coroutine is running. OnStartMove and OnFinishMove bracket a move, and OnFinishMove
 * runs only when a move completes, not when it is stopped.
 */
using UnityEngine;
using UnityUtilities.Animation;
using UnityEngine.Serialization;

namespace UnityUtilities.Components
{
    public abstract class ATransformMover : MonoBehaviour
    {
        public enum EPositionMode
        {
            Local = 1,
            Global
        }

        [SerializeField]
        [FormerlySerializedAs("movingTransform")]
        private Transform targetTransform = default;

        public Transform TargetTransform
        {
            get => targetTransform;
            // Stops any running move before switching targets, so an active coroutine does not
            // carry on with the new transform.
            set
            {
                StopMove();
                targetTransform = value;
            }
        }

        public bool IsMoving
        {
            get;
            private set;
        }

        /// <summary>
        /// Decides whether positions are read and written as localPosition or as the world
        /// position.
        /// </summary>
        [SerializeField] private EPositionMode positionMode = EPositionMode.Global;
        protected Vector3 startPosition { get; private set; }
        protected Vector3 targetPosition { get; private set; }
        protected float duration { get; private set; }

        public Coroutine StartMove( Transform targetTransform, Vector3 start, Vector3 end, float duration )
        {
            TargetTransform = targetTransform;
            return StartMove( start, end, duration );
        }

        public Coroutine StartMove( Vector3 start, Vector3 end, float duration )
        {
            StopMove();
            startPosition = start;
            targetPosition = end;
            this.duration = duration;

            SetTransformPosition( startPosition );
            return StartCoroutine( PerformMove() );
        }

        /// <summary>
        /// The duration is the distance divided by the speed. For example, moving from (0,0,0) to
        /// (3,4,0) at speed 2 gives 5 / 2 = 2.5 seconds.
        /// </summary>
        public Coroutine StartMoveWithSpeed( Vector3 start, Vector3 end, float speed )
        {
            var duration = Vector3.Distance( start, end ) / speed;
            return StartMove( start, end, duration );
        }

        public void StopMove()
        {
            if( IsMoving )
            {
                // StopAllCoroutines stops every coroutine on this component, including any that a
                // subclass started.
                StopAllCoroutines();
                IsMoving = false;
            }
        }

        public void FinishMoveImmediately()
        {
            StopMove();
            // Snaps the transform to the stored end position without calling OnFinishMove.
            SetTransformPosition( targetPosition );
        }

        protected virtual void OnStartMove()
        {
        }
        
        protected virtual void OnFinishMove()
        {
        }

        protected void SetTransformPosition( Vector3 position )
        {
            switch( positionMode )
            {
                case EPositionMode.Local:
                {
                    targetTransform.localPosition = position;
                    break;
                }

                case EPositionMode.Global:
                {
                    targetTransform.position = position;
                    break;
                }
            }
        }

        protected Vector3 GetTransformPosition()
        {
            switch( positionMode )
            {
                case EPositionMode.Local:
                {
                    return targetTransform.localPosition;
                }

                case EPositionMode.Global:
                {
                    return targetTransform.position;
                }
            }

            // A fallback for a positionMode value outside the two enum members, for which
            // SetTransformPosition writes nothing.
            return Vector3.zero;
        }

        private System.Collections.IEnumerator PerformMove()
        {
            // StartCoroutine runs this synchronously up to the first yield, so IsMoving is already
            // true when StartMove returns.
            IsMoving = true;
            OnStartMove();

            var currentDuration = 0f;
            // Elapsed time is added after each update. For example, a duration of 1 with 0.3
            // second frames updates at progress 0, 0.3, 0.6 and 0.9, then leaves the loop once
            // elapsed time reaches 1.2.
            while( currentDuration <= duration )
            {
                var time = Mathf.Clamp( currentDuration / duration, 0f, 1f ); 
                UpdateMover( targetTransform, time );

                currentDuration += Time.deltaTime;
                yield return null;
            }
            
            // A final update at exactly 1 puts the transform on the end point even when the last
            // frame's progress fell short of it.
            UpdateMover( targetTransform, 1f );
            IsMoving = false;
            OnFinishMove();
        }

        protected abstract void UpdateMover( Transform mover, float time );
    }
}
