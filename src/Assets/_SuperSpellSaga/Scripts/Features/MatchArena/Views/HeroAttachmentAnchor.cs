using Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    /// <summary>
    /// Tags a transform with an EHeroAttachmentAnchors value, chosen in the inspector, and exposes
    /// it read-only.
    /// </summary>
    public class HeroAttachmentAnchor : MonoBehaviour
    {
        [SerializeField]
        private EHeroAttachmentAnchors anchor;

        public EHeroAttachmentAnchors Anchor => anchor;
    }
}
