using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Definitions
{
    /// <summary>
    /// Game Data DEFINITION.
    /// Contains information about this build.
    /// </summary>
    [CreateAssetMenu(fileName = "GameDataDefinition", menuName = "SuperSpellSaga/Game Data Definition")]
    public class GameDataDefinition : ScriptableObject
    {
        /// <summary>
        /// Both values are text filled in on the asset. No format is enforced here.
        /// </summary>
        public string GameVersion;
        public string BuildNumber;
    }
}
