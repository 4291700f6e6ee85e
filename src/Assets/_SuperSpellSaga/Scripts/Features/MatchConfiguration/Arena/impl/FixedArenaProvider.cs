/*
 * Arena provider asset, made from the Create menu, that returns a single fixed arena asset path.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
    using UnityEngine;

    [CreateAssetMenu(fileName = "FixedArenaProvider", menuName = "SuperSpellSaga/Arenas/Fixed Arena Provider", order = 1)]
    public class FixedArenaProvider : AArenaProviderDefinition
    {
        /// <summary>
        /// Set per asset in the Inspector.
        /// </summary>
        [SerializeField]
        private string assetPath;

        public override string GetArenaAssetPath()
        {
            return this.assetPath;
        }
    }
}
