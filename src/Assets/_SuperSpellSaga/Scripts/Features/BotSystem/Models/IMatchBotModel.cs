using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models
{
    /// <summary>
    /// The bots' state in a match, as others read it.
    /// </summary>
    public interface IMatchBotModel : IModel
    {
        /// <summary>
        /// While set, bots wait instead of acting.
        /// </summary>
        ObscuredBool BotsPaused { get; }
    }
}
