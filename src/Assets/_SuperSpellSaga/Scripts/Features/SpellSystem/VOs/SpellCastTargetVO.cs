/*
 * Records one target of a cast: the cast, the targeted player, and a Power value that starts at
 * the cast's power and can be changed separately.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    using CodeStage.AntiCheat.ObscuredTypes;

    public class SpellCastTargetVO
    {
        public readonly SpellCastVO CastData;

        public readonly SuperSpellPlayer Player;

        public ObscuredInt Power;

        public SpellCastTargetVO(SpellCastVO castData, SuperSpellPlayer target)
        {
            this.CastData = castData;
            this.Player = target;
            this.Power = castData.CastPower;
        }

        /// <summary>
        /// The clone reuses the same cast and player. Its Power is reset to CastData.CastPower, so
        /// any change made to this instance's Power is not carried over.
        /// </summary>
        public SpellCastTargetVO Clone()
        {
            return new SpellCastTargetVO(this.CastData, this.Player);
        }
    }
}
