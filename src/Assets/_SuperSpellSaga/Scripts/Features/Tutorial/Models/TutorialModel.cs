/*
 * Answers whether a tutorial key is finished by looking it up in
 * TutorialProgress.FinishedTutorialKeys. TutorialProgress must be set before the first call.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models
{
    public class TutorialModel : ITutorialModel
    {
        public GameTutorialProgressVO TutorialProgress { get; set; }

        public ObscuredBool IsTutorialFinished( string tutorialKey )
        {
            return TutorialProgress.FinishedTutorialKeys.Contains( tutorialKey );
        }
    }
}
