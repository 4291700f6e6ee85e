/*
 * An immutable record of a player's level change, holding the new and old levels as ObscuredInt
 * values. The constructor takes the new level first, then the old one.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs {
    public class PlayerLevelUpVO {
        public readonly SuperSpellPlayer Player;
        public readonly ObscuredInt NewLevel;
        public readonly ObscuredInt OldLevel;

        public PlayerLevelUpVO(SuperSpellPlayer player, ObscuredInt newLevel, ObscuredInt oldLevel) {
            Player = player;
            NewLevel = newLevel;
            OldLevel = oldLevel;
        }
    }
}
