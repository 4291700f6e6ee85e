/*
 * Asset listing the XP needed to leave each player level, from which the level cap is derived.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs
{
    [CreateAssetMenu(fileName = "MatchLevelingDefinition", menuName = "SuperSpellSaga/Game Modes/Leveling Definition", order = 1)]
    public class MatchLevelingDefinition : ScriptableObject
    {
        [SerializeField]
        private ObscuredInt[] requiredLevelUpXp;

        public ObscuredInt MaximalPlayerLevel
        {
            // One entry per level that can still be left, so 3 entries give a maximum level of 4.
            get { return requiredLevelUpXp.Length + 1; }
        }

        public ObscuredInt GetRequiredLevelUpXp(ObscuredInt currentLevel)
        {
            // Level 1 reads index 0; at the maximum level or above, no more XP is required and 0
            // is returned.
            if (currentLevel < MaximalPlayerLevel)
                return requiredLevelUpXp[currentLevel -1];
            return 0;
        }
    }
}
