/*
 * Drives a marker whose Animator bool IsDown lowers it at path start and raises it at the end.
 * Each time it waits until the event dispatcher reports the matching state. Awake and Hide reset
 * it to raised and inactive.
 */
using System.Collections;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class TutorialGridPathVisualizer : MonoBehaviour, IGridPathVisualizer
    {
        /// <summary>
        /// Explicit interface member that hands this component's own Transform to GridPathAnimator
        /// for re-parenting.
        /// </summary>
        Transform IGridPathVisualizer.transform => base.transform;
        
        private const string IsDownBool = "IsDown";
        private const string UpState = "Up";
        private const string DownState = "Down";
        
        [SerializeField]        
        private Animator animator;

        [SerializeField]
        private GameObject visuals;

        [SerializeField]
        private AnimatorEventDispatcher eventDispatcher;

        private void Awake()
        {
            Hide();
        }

        public void Hide()
        {
            animator.SetBool( IsDownBool, false );
            visuals.SetActive( false );
        }
        
        public IEnumerator OnStart()
        {
            visuals.SetActive( true );
            animator.SetBool( IsDownBool, true );
            
            yield return StartCoroutine( WaitForState( DownState ) );
        }

        public IEnumerator OnCoordinateReached()
        {
            yield break;
        }

        /// <summary>
        /// Hide runs only after the Up state has been reached.
        /// </summary>
        public IEnumerator OnEnd()
        {
            animator.SetBool( IsDownBool, false );
            yield return StartCoroutine( WaitForState( UpState ) );
            Hide();
        }

        /// <summary>
        /// Polls once per frame with no time limit, so it keeps waiting for as long as the named
        /// state is not entered.
        /// </summary>
        private IEnumerator WaitForState( string state )
        {
            int stateNameHash = Animator.StringToHash( state );
            
            while ( eventDispatcher.CurrentAnimatorStateHash != stateNameHash )
            {
                yield return null;
            }
        }
    }
}
