/*
 * Base for serializable parameter descriptions that pair an Animator parameter name with a value.
 * ApplyParameter forwards to the subclass's Apply, which writes that value to the given animator.
 */
using UnityEngine;

namespace UnityUtilities.Animation.Parameters
{
    [System.Serializable]
    public abstract class AAnimatorParameter 
    {
        [SerializeField] 
        protected string parameterName;

        public string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value; }
        }

        private AAnimatorParameter attachedParameter;
        protected abstract void Apply(Animator animator);

        public void ApplyParameter(Animator animator)
        {
            Apply(animator);
        }
    }
}
