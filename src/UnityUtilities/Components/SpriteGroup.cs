/*
 * Applies one enabled flag and one color to every SpriteRenderer under this object, including
 * inactive children. Awake gathers the renderers and applies the values. Afterwards,
 * OnDidApplyAnimationProperties, which Unity sends after animating this component's properties,
 * reapplies them only when they differ from what was last pushed, unless forceUpdate is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityUtilities.Components
{
    public class SpriteGroup : MonoBehaviour
    {
        [SerializeField] private bool forceUpdate;
        [SerializeField] private bool rendererEnabled = true;
        [SerializeField] private Color color;

        private List<SpriteRenderer> renderers;

        private Color currentColor;
        private bool currendEnabled;

        public void CollectRenderers()
        {
            if (renderers == null)
            {
                renderers = new List<SpriteRenderer>();
            }
            // The list overload refills the list, so repeated calls don't duplicate entries;
            // children added later are picked up only by calling this again.
            GetComponentsInChildren(true, renderers);
        }

        public void UpdateRenderers()
        {
            foreach (var spriteRenderer in renderers)
            {
                spriteRenderer.enabled = rendererEnabled;
                spriteRenderer.color = color;
            }

            currendEnabled = rendererEnabled;
            currentColor = color;
        }
        
        public void OnDidApplyAnimationProperties()
        {
            if (forceUpdate || rendererEnabled != currendEnabled || color != currentColor)
            {
                UpdateRenderers();
            }
        }

        private void Awake()
        {
            currendEnabled = rendererEnabled;
            currentColor = color;
            
            CollectRenderers();
            UpdateRenderers();
        }
    }
}
