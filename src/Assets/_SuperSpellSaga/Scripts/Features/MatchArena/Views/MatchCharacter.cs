/*
 * Match-arena hero view that uniformly scales its visuals node, sets the mesh renderer's sorting
 * layer and order, and finds attachment anchors cached once in Awake.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views {
    public class MatchCharacter : HeroView {
        [SerializeField] private CharacterProjectorAnimator animator;
        [SerializeField] private MeshRenderer meshRenderer;
        [SerializeField] private Transform visualsNode;
        public CharacterProjectorAnimator Animator => animator;
        private HeroAttachmentAnchor[] anchors;

        private void Awake() {
            // Passing true includes inactive children, but the array is filled only here, so
            // anchors added later are not found.
            anchors = GetComponentsInChildren<HeroAttachmentAnchor>(true);
        }

        public override void SetScale(float scale) {
            // Scales visualsNode rather than this transform, so 2 gives (2, 2, 2) on the visuals
            // only.
            visualsNode.localScale = new Vector3(scale, scale, scale);
        }

        public void SetSortingLayer(string layerName, int sortingOrder = 0) {
            meshRenderer.sortingLayerName = layerName;
            meshRenderer.sortingOrder = sortingOrder;
        }

        public HeroAttachmentAnchor GetAnchor(EHeroAttachmentAnchors anchor) {
            // Linear scan that returns the first match; duplicate anchors after it are ignored,
            // and null means none matched.
            foreach(var a in anchors) { 
                if (a.Anchor == anchor) {
                    return a;
                }
            }

            return null;
        }
    }
}
