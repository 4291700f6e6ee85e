/*
 * Asset holding a bot's handicap tuning values, each stored as an anti-cheat obscured integer. The
 * initializers act only as defaults for newly created assets.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.GameData.Bots
{
    [CreateAssetMenu(fileName = "BotHandicap_", menuName = "SuperSpellSaga/Bots/Handicap", order = 1)]
    public class BotHandicapDefinition : ScriptableObject
    {
        public ObscuredInt StartWaitTicks = 5;

        public ObscuredInt ReactionDelayTicks = 0;

        public ObscuredInt ActionDelayTicks = 0;

        public ObscuredInt SpellCastRandomness = 1;

        public ObscuredInt SpellFilterRandomness = 0;

        public ObscuredInt InputDelay = 0;
    }
}
