/*
 * Defines a character asset, made from the editor's Create menu, that holds one character's
 * configuration. It stores prefab paths, descriptive texts, spell tree, base health, starting Elo
 * values, rune unlock cost, level and meta data, and hit sounds. Most numbers are ObscuredInt or
 * ObscuredBool so they stay obscured in memory. The UI prefabs are loaded through
 * AssetLoadingService on each property read, while the match prefab is exposed only as a path.
 */
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

[CreateAssetMenu(fileName = "Character_CharName", menuName = "SuperSpellSaga/Characters/Character - Definition", order = 1)]
public class CharacterDefinition : ADefinition
{
    [SerializeField]
    private bool isDevCharacter;

    [SerializeField]
    private string prefabPath;

    [SerializeField]
    private string uiPrefabPath;

    [SerializeField]
    private string uiSpinePrefabPath;

    [SerializeField]
    private CharacterDetailsDefinition details;

    [SerializeField]
    private SpellTreeDefinition spellTree;

    [SerializeField]
    private ObscuredInt sortingOrder = 0;

    /// <summary>
    /// Base health at level 1; GetHealthPoints scales it for higher levels.
    /// </summary>
    [SerializeField]
    private ObscuredInt healthPoints = 1000;

    [SerializeField]
    private ObscuredInt startElo;

    [SerializeField]
    private ObscuredInt startEloBooster;

    [SerializeField]
    private ObscuredInt runesToUnlock;

    [SerializeField]
    private ObscuredBool isNpc;

    [SerializeField]
    private CharacterLevelDefinition levelDefinition;

    [SerializeField]
    private CharacterMetaInfoDefinition meta;

    [SerializeField]
    private AAudioProvider hitAudio;

    [SerializeField]
    private AAudioProvider nonDamageHitAudio;

    public bool IsDevCharacter => isDevCharacter;

    public string MatchPrefabPath => prefabPath;

    /// <summary>
    /// Every read calls LoadAsset again with the stored path instead of keeping the result here.
    /// </summary>
    public UICharacter UiPrefab => GlobalContext.GetService<AssetLoadingService>().LoadAsset<UICharacter>(uiPrefabPath);

    public UISpineCharacter UiSpinePrefab => GlobalContext.GetService<AssetLoadingService>().LoadAsset<UISpineCharacter>(uiSpinePrefabPath);

    public CharacterDetailsDefinition Details => details;

    public SpellTreeDefinition SpellTree => spellTree;

    public ObscuredInt HealthPoints => healthPoints;

    /// <summary>
    /// Scales base health by 1.2 per level above 1 and truncates to int: with 1000 base, level 1
    /// gives 1000 and level 3 gives 1000 × 1.44 = 1440; level 0 gives 833.
    /// </summary>
    public ObscuredInt GetHealthPoints(ObscuredInt level)
    {
        return (int)((int)HealthPoints * Mathf.Pow(1.2f, (int)level - 1));
    }

    /// <summary>
    /// Delegates to the level definition, which holds the XP table.
    /// </summary>
    public ObscuredInt GetRequiredXpForLevel(ObscuredInt level)
    {
        return LevelDefinition.GetRequiredXp(level);
    }

    public CharacterLevelDefinition LevelDefinition => levelDefinition;
    public CharacterMetaInfoDefinition Meta => meta;
    public ObscuredInt RunesToUnlock => runesToUnlock;

    public AAudioProvider HitAudio => hitAudio;
    public AAudioProvider NonDamageHitAudio => nonDamageHitAudio;
    public ObscuredInt SortingOrder => sortingOrder;
    public ObscuredBool IsNpc => isNpc;
    public ObscuredInt StartElo => startElo;
    public ObscuredInt StartEloBooster => startEloBooster;
}
