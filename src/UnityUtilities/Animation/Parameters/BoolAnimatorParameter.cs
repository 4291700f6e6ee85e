/*
 * Holds a bool value for a named Animator parameter and writes it with SetBool when applied. The
 * constructor is private, so code builds instances through Create.
 */
using UnityEngine;

namespace UnityUtilities.Animation.Parameters
{
    [System.Serializable]
    public class BoolAnimatorParameter : AAnimatorParameter
    {
        public bool Value;

        /// <summary>
        /// The default value is false until Create or serialization assigns one.
        /// </summary>
        private BoolAnimatorParameter()
        {
            Value = false;
        }

        public static BoolAnimatorParameter Create(string parameterName, bool value)
        {
            return new BoolAnimatorParameter()
            {
                ParameterName = parameterName,
                Value = value
            };
        }

        protected override void Apply(Animator animator)
        {
            animator.SetBool(parameterName, Value);
        }
    }
}
