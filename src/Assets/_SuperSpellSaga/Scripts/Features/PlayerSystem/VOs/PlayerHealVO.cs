namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs {
    /// <summary>
    /// Healing on a player, holding both the cast amount and the amount that took effect.
    /// </summary>
    public class PlayerHealVO {
        public readonly SuperSpellPlayer Player;
        /// <summary>
        /// The actual healing power
        /// </summary>
        public readonly int ActualPower;
        /// <summary>
        /// The healing cast by the spell
        /// </summary>
        public readonly int CastPower;

        /// <summary>
        /// actualPower comes before castPower; swapping the arguments compiles without any error.
        /// </summary>
        public PlayerHealVO(SuperSpellPlayer player, int actualPower, int castPower) {
            Player = player;
            ActualPower = actualPower;
            CastPower = castPower;
        }
    }
}
