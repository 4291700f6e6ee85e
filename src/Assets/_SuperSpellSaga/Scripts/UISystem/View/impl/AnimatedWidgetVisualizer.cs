using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    /// <summary>
    /// Shows and hides a widget through a bool parameter of its animator; the animator plays the
    /// change, so instant makes no difference here. The widget starts hidden.
    /// </summary>
    public class AnimatedWidgetVisualizer : WidgetVisualizer
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private string visibleParameter = "IsVisible";

        public AnimationStates CurrentAnimationState { get; private set; }

        public override bool IsVisible
        {
            get
            {
                return CurrentAnimationState == AnimationStates.Visible;
            }
        }

        public override void Show(bool instant)
        {
            SetState(AnimationStates.Visible);
        }

        public override void Hide(bool instant)
        {
            SetState(AnimationStates.Hidden);
        }

        private void SetState(AnimationStates state)
        {
            CurrentAnimationState = state;
            if (animator != null)
            {
                animator.SetBool(visibleParameter, state == AnimationStates.Visible);
            }
        }

        public enum AnimationStates
        {
            Hidden,
            Visible
        }
    }
}
