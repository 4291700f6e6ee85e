/*
 * Mana kind asset bundling colors, sprites, a trail transform and an impact audio provider.
 * Equality and hashing use only the inherited Id, so two assets with the same Id compare equal.
 */
#region using
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;
#endregion

[CreateAssetMenu(fileName="Mana_", menuName="SuperSpellSaga/Spells/Mana", order=1)]
public class ManaDefinition : ADefinition, System.IEquatable<ManaDefinition>
{
    public ObscuredString Name;
    /// <summary>
    /// Three of these colors start white, while ManaColor has no initializer and keeps Color's
    /// default value until set in the inspector.
    /// </summary>
    public Color SpellIconRingColor = Color.white;
    public Color ManaColor;
    public Color SelectionBackgroundColor = Color.white;
    public Color TrailColor = Color.white;
    public SpellRingColorEntry[] RingColorEntries;

    public Sprite Icon;
    public Sprite UiIcon;
    public Sprite CardIcon;
    public Sprite CardBackground;
    public Sprite[] selectionBorderFrames;
    public Sprite SpellCardBackground;
    public Sprite ManaCardBackground;
    public Sprite MiniGridIcon;

    public Transform SpawnTrail;

    public Sprite BackgroundIcon;

    [SerializeField]
    private AAudioProvider impactAudioProvider;

    public AAudioProvider ImpactAudioProvider { get { return impactAudioProvider; } }

    /// <summary>
    /// Hashing Id alone stays consistent with Equals, so sets and dictionaries group mana
    /// definitions by Id rather than by asset instance.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();

    public override bool Equals(object other) => Equals(other as ManaDefinition);

    /// <summary>
    /// Returns false for null; Equals(object) sends any non-ManaDefinition here as null through the
    /// as cast, so those compare unequal too.
    /// </summary>
    public bool Equals(ManaDefinition other) => other != null && Id == other.Id;
}
