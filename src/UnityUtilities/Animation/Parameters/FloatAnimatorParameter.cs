/*
 * Holds a float value for a named Animator parameter and writes it with SetFloat when applied. The
 * constructor is private, so code builds instances through Create.
 */
using UnityEngine;

namespace UnityUtilities.Animation.Parameters
{
    [System.Serializable]
    public class FloatAnimatorParameter : AAnimatorParameter
    {
        public float Value;

        /// <summary>
        /// The default value is 0 until Create or serialization assigns one.
        /// </summary>
        private FloatAnimatorParameter()
        {
            Value = 0f;
        }

        public static FloatAnimatorParameter Create(string parameterName, float value)
        {
            return new FloatAnimatorParameter()
            {
                ParameterName = parameterName,
                Value = value
            };
        }

        protected override void Apply(Animator animator)
        {
            animator.SetFloat(parameterName, Value);
        }
    }
}
