using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Animation.Parameters;

namespace UnityUtilities.Animation
{
    /// <summary>
    /// Advanced wrapper class for Unitys Animator. This encapsulates
    /// access to the Animator and offers some advanced features.
    /// <ul>
    /// <li>Default parameters that will be applied as soon as the animator is assigned.
    /// <li>Parameter set queueing, in case we want to set animator parameters while the player is still disabled.
    /// Unity gives us a warning, if we try to set parameters before the player has been enabled once, and these will
    /// not be applied ever, unless we manually update the animator, after we changed the settings. 
    /// </ul>
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class AdvancedAnimator : MonoBehaviour
    {
        /// <summary>
        /// The actual reference to the animator.
        /// </summary>
        private Animator _animator;

        /// <summary>
        /// The queue of parameters that we were attempting to set on the animator. We will apply these as soon as
        /// we enable the animator.
        /// </summary>
        private List<AAnimatorParameter> pendingParameters;

        /// <summary>
        /// The queue of default parameters that we will be setting for every instance right away.
        /// </summary>
        private List<AAnimatorParameter> defaultParameters;

        public Animator Animator
        {
            get
            {
                if (_animator == null)
                {
                    // Cached after the first lookup; RequireComponent guarantees an Animator on
                    // the object.
                    _animator = GetComponent<Animator>();
                }

                return _animator;
            }
        }

        /// <inheritdoc cref="Animator.SetBool(string,bool)" />
        public void SetBool(string parameterName, bool value)
        {
            SetParameter(BoolAnimatorParameter.Create(parameterName, value));
        }

        /// <inheritdoc cref="Animator.SetInteger(string,int)" />
        public void SetInteger(string parameterName, int value)
        {
            SetParameter(IntAnimatorParameter.Create(parameterName, value));
        }

        /// <inheritdoc cref="Animator.SetFloat(string,float)" />
        public void SetFloat(string parameterName, float value)
        {
            SetParameter(FloatAnimatorParameter.Create(parameterName, value));
        }

        /// <inheritdoc cref="Animator.SetTrigger(string)" />
        public void SetTrigger(string parameterName)
        {
            SetParameter(TriggerAnimatorParameter.Create(parameterName, true));
        }

        /// <inheritdoc cref="Animator.ResetTrigger(string)" />
        public void ResetTrigger(string parameterName)
        {
            SetParameter(TriggerAnimatorParameter.Create(parameterName, false));
        }

        /// <summary>
        /// Sets a parameter that will be applied from here on at every load of an animator component.
        /// </summary>
        /// <param name="parameter">The parameter to be set.</param>
        /// <param name="applyImmediately">If set to true, the parameter will directly be applied</param>
        public void SetDefaultParameter(AAnimatorParameter parameter, bool applyImmediately)
        {
            // Remove previously set default parameter with the same name, if it exists
            RemoveDefaultParameter(parameter.ParameterName);

            if (defaultParameters == null)
            {
                defaultParameters = new List<AAnimatorParameter>();
            }

            defaultParameters.Add(parameter);

            if (applyImmediately)
            {
                // Applied straight away even if the animator is not initialised yet.
                parameter.ApplyParameter(Animator);
            }
        }

        /// <summary>
        /// Removes a default parameter from the list by checking the parameter name.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        public void RemoveDefaultParameter(String parameterName)
        {
            if (defaultParameters != null)
            {
                defaultParameters.RemoveAll(parameter =>
                    String.CompareOrdinal(parameter.ParameterName, parameterName) == 0);
            }
        }

        /// <summary>
        /// Clears all parameters that wre set as default so far.
        /// </summary>
        public void ClearDefaultParameters()
        {
            if (defaultParameters != null)
            {
                defaultParameters.Clear();
            }
        }

		public void UpdateAnimator(float deltaTime)
		{
		    if (Animator.isInitialized)
		    {
		        Animator.Update(deltaTime);
		    }
		    else
		    {
                // Defer real animator update to OnEnable    
		        onEnableUpdate = Mathf.Max(onEnableUpdate, deltaTime);
		    }
		}

        private void OnEnable()
        {
            // With nothing queued, enabling applies neither defaults nor the deferred update.
            if (pendingParameters != null)
            {
                if (Animator.isInitialized)
                {
                    ApplyParameters();
                }
                else
                {
                    StartCoroutine(WaitForAnimatorInitialize());
                }
            }
        }

        /// <summary>
        /// Default step of one second used for the catch-up update after applying queued
        /// parameters.
        /// </summary>
        private float onEnableUpdate = 1f;

        /// <summary>
        /// Waits for animator to be set initialized and calls the ApplyParameters if the animator is initialized..
        /// </summary>
        /// <returns>The for animator initialize.</returns>
        IEnumerator WaitForAnimatorInitialize()
        {
            while (!Animator.isInitialized)
            {
                // Polls once per frame until Unity finishes initialising the animator.
                yield return new WaitForEndOfFrame();
            }

            ApplyParameters();
        }

        private void ApplyParameters()
        {
            if (defaultParameters != null)
            {
                // Defaults are applied before queued values, so a queued value with the same name
                // wins.
                foreach (var parameter in defaultParameters)
                {
                    parameter.ApplyParameter(Animator);
                }
            }

            if (pendingParameters != null)
            {
                foreach (var parameter in pendingParameters)
                {
                    parameter.ApplyParameter(Animator);
                }

                pendingParameters.Clear();
            }

            // Forces the animator to evaluate the new values at once, then resets the step to its
            // default.
            Animator.Update(onEnableUpdate);
            onEnableUpdate = 1f;
        }

        /// <summary>
        /// Default method for setting an animator parameter.
        /// </summary>
        /// <param name="parameter">The remaining parameter arguments will be transferred to the new parameter object.</param>
        private void SetParameter(AAnimatorParameter parameter)
        {
            // Values set before initialisation are queued in call order and applied on enable.
            if (Animator.isInitialized)
            {
                parameter.ApplyParameter(Animator);
            }
            else
            {
                if (pendingParameters == null)
                {
                    pendingParameters = new List<AAnimatorParameter>();
                }

                pendingParameters.Add(parameter);
            }
        }
    }
}
