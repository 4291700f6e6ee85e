/*
 * Immutable pair of the emoting player and the emote's ID, carried by ShowMatchEmoteSignal; both
 * fields are readonly and set only in the constructor.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.VOs
{
    public class MatchEmoteVO
    {
        #region Fields

        public readonly SuperSpellPlayer Player;
        public readonly ObscuredLong EmoteId;

        #endregion Fields

        #region Constructors

        public MatchEmoteVO(SuperSpellPlayer player, ObscuredLong emoteId)
        {
            this.Player = player;
            EmoteId = emoteId;
        }

        #endregion Constructors
    }
}
