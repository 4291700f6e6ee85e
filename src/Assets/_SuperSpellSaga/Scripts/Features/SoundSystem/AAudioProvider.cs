/*
 * Base audio provider asset that yields nothing: Count is zero and both lookups return null until
 * a subclass overrides them, so callers must handle a null definition.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class AAudioProvider : ScriptableObject
    {
        public virtual int Count
        {
            get { return 0; }
        }

        public virtual AAudioDefinition GetAudioClip(int index)
        {
            return null;
        }

        public virtual AAudioDefinition GetAudioClip()
        {
            return null;
        }
    }
}
