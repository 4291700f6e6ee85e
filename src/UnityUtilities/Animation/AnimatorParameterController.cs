/*
 * Exposes Animator parameter setters as public methods that take a single argument. SetBool,
 * SetInteger and SetFloat write to a stored parameter name, which comes from the inspector or from
 * SetParameterName. EnableBool, DisableBool and the trigger methods take the parameter name as
 * their argument instead.
 */
using UnityEngine;

namespace UnityUtilities.Animation
{
    [RequireComponent(typeof(Animator))]
    public class AnimatorParameterController : MonoBehaviour
    {
        [SerializeField] private string parameterName;
        
        /// <summary>
        /// Cached in Awake, so every setter requires Awake to have run first.
        /// </summary>
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void EnableBool( string parameter )
        {
            animator.SetBool( parameter, true );
        }

        public void DisableBool(string parameter)
        {
            animator.SetBool( parameter, false );
        }

        /// <summary>
        /// Changes which parameter later SetBool, SetInteger and SetFloat calls write to.
        /// </summary>
        public void SetParameterName( string parameter )
        {
            parameterName = parameter;
        }

        public void SetBool( bool isTrue )
        {
            animator.SetBool( parameterName, isTrue );
        }

        public void SetInteger( int number )
        {
            animator.SetInteger( parameterName, number );
        }

        public void SetFloat( float number )
        {
            animator.SetFloat( parameterName, number );
        }

        public void SetTrigger( string trigger )
        {
            animator.SetTrigger(trigger);
        }

        public void ResetTrigger( string trigger )
        {
            animator.ResetTrigger(trigger);
        }
    }
}
