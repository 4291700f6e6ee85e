/*
 * Holds an int value for a named Animator parameter and writes it with SetInteger when applied.
 * The constructor is private, so code builds instances through Create.
 */
using UnityEngine;

namespace UnityUtilities.Animation.Parameters
{
    [System.Serializable]
    public class IntAnimatorParameter : AAnimatorParameter
    {
        public int Value;

        /// <summary>
        /// The default value is 0 until Create or serialization assigns one.
        /// </summary>
        private IntAnimatorParameter()
        {
            Value = 0;
        }

        public static IntAnimatorParameter Create(string parameterName, int value)
        {
            return new IntAnimatorParameter()
            {
                ParameterName = parameterName,
                Value = value
            };
        }

        protected override void Apply(Animator animator)
        {
            animator.SetInteger(parameterName, Value);
        }
    }
}
