/*
 * Serializable pair of an audio provider and a Repeat flag, embedded inline in other serialized
 * data rather than being an asset itself.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [System.Serializable]
    public class SpellAudioDefinition
    {
        public bool Repeat;
        public AAudioProvider AudioProvider;
    }
}
