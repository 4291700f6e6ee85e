/*
 * Editor-made asset describing one arena: its identifiers, audio providers for background music,
 * noise, win and loss, the arena prefab to spawn, and a defeat effect. Every field is serialized
 * and exposed through a getter only, so values come from the asset and are read-only at runtime.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Components;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "ArenaDefintion", menuName = "SuperSpellSaga/Arenas/Arena Definition", order = 1)]
public class ArenaDefinition : ScriptableObject
{
    /// <summary>
    /// Held as an obscured int, so the value is not stored in memory in plain form.
    /// </summary>
    [SerializeField] private ObscuredInt id;
    [SerializeField] private string arenaName;
    [SerializeField] private ObscuredInt arenaIndex;
    
    /// <summary>
    /// FormerlySerializedAs lets assets saved under the old field name still load into this field,
    /// so a later rename needs this attribute kept.
    /// </summary>
    [SerializeField][FormerlySerializedAs("BackgroundAudioProvider")] private AAudioProvider[] backgroundAudioProvider;
    [SerializeField] private AAudioProvider backgroundNoise;
    [SerializeField] private AAudioProvider wonAudioProvider;
    [SerializeField] private AAudioProvider lostAudioProvider;

    [SerializeField] private MatchArena prefab;
    
    [SerializeField] private GameObject defeatEffect;

    public ObscuredInt Id{
        get { return id; }
    }
    public string ArenaName{
        get { return arenaName; }
    }
    public ObscuredInt ArenaIndex{
        get { return arenaIndex; }
    }
    public AAudioProvider[] BackgroundAudioProvider{
        get { return backgroundAudioProvider; }
    }
    public AAudioProvider BackgroundNoise{
        get{ return backgroundNoise; }
    }
    public AAudioProvider WonAudioProvider{
        get{ return wonAudioProvider; }
    }
    public AAudioProvider LostAudioProvider{
        get{ return lostAudioProvider; }
    }
    public MatchArena Prefab{
        get { return prefab; }
    }
    public GameObject DefeatEffect{
        get { return defeatEffect; }
    }
}
