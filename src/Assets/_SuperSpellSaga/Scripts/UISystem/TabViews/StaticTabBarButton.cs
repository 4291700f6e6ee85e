/*
 * Tab button that switches between two sets of GameObjects by selection, after the base label
 * colouring.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class StaticTabBarButton : TabBarButton
    {
        [SerializeField] private GameObject[] selectedVisuals;
        [SerializeField] private GameObject[] unselectedVisuals;

        public override void SetSelected(bool isSelected)
        {
            base.SetSelected(isSelected);

            // Selected visuals turn on and unselected ones off, or the reverse; an object in both
            // arrays ends in the state the second loop sets.
            foreach (GameObject visual in selectedVisuals)
            {
                visual.SetActive(isSelected);
            }
            foreach (GameObject visual in unselectedVisuals)
            {
                visual.SetActive(!isSelected);
            }
        }
    }
}
