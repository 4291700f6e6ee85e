/*
 * Asset describing a bot: hit points, rating, character, handicap, deck and reactions, stored in
 * anti-cheat obscured types. It can check through the character's spell tree whether the whole
 * deck is unlocked at a given level.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[CreateAssetMenu(fileName = "Bot_", menuName = "SuperSpellSaga/Bots/Bot", order = 1)]
public class BotDefinition : ADefinition
{
    public ObscuredInt Hitpoints = 750;
    public ObscuredInt Elo = -1;
    public ObscuredBool IsArenaBot = false;

    [SerializeField]
    private ObscuredFloat chattiness = 1f;
    public ObscuredFloat Chattiness => this.chattiness;

    public CharacterDefinition BotCharacter;

    public BotHandicapDefinition Handicap;

    public SpellDefinition[] Deck;

    public BotReactionDefinition[] Reactions;

    public ObscuredBool DeckAvailabeWithLevel(ObscuredInt botLevel)
    {
        // A spell missing from the tree (-1) or unlocking above botLevel makes the deck
        // unavailable; e.g. at level 3, a spell unlocking at 4 fails. An empty deck passes.
        foreach (SpellDefinition spell in Deck)
        {
            ObscuredInt unlockLevel = BotCharacter.SpellTree.GetSpellUnlockLevel(spell);

            if (unlockLevel == -1)
            {
                return false;
            }

            if (unlockLevel > botLevel)
            {
                return false;
            }
        }

        return true;
    }
}
