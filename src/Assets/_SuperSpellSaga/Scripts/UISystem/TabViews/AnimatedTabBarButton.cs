/*
 * Tab button that applies the base label colouring, then sets an Animator's IsSelected bool to the
 * selection state.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class AnimatedTabBarButton : TabBarButton
    {
        [SerializeField] protected Animator animator;

        public override void SetSelected(bool isSelected)
        {
            base.SetSelected(isSelected);

            animator.SetBool("IsSelected", isSelected);
        }
    }
}
