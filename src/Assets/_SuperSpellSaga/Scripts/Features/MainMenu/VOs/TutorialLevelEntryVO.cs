/*
 * Pairs a tutorial level with its unlocked flag and the signal an entry dispatches with that
 * level. Level and IsUnlocked are readonly, but LoadLevelSignal can still be reassigned.
 */
using UnityUtilities.Communication.Signals.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.VOs
{
    public class TutorialLevelEntryVO
    {
        public readonly TutorialLevelDefinition Level;
        public readonly bool IsUnlocked;
        public IDispatchableSignal<TutorialLevelDefinition> LoadLevelSignal;

        public TutorialLevelEntryVO(TutorialLevelDefinition level, bool isUnlocked,
            IDispatchableSignal<TutorialLevelDefinition> loadLevelSignal)
        {
            Level = level;
            IsUnlocked = isUnlocked;
            LoadLevelSignal = loadLevelSignal;
        }
    }
}
