/*
 * An immutable record pairing a player with the experience amount earned, stored as an ObscuredInt
 * set once in the constructor.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs {
    public class PlayerXpVO {
        public readonly SuperSpellPlayer Player;
        public readonly ObscuredInt EarnedXpAmount;

        public PlayerXpVO(SuperSpellPlayer player, ObscuredInt earnedXpAmount) {
            Player = player;
            EarnedXpAmount = earnedXpAmount;
        }
    }
}
