/*
 * Declares a lookup of whether the tutorial under a given string key is finished.
 */
using GameUtilities.Communication.Models.api;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models
{
    public interface ITutorialModel : IModel
    {
        ObscuredBool IsTutorialFinished(string tutorialKey);
    }
}
