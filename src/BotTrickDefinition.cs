/*
 * Data-only asset that pairs a spell definition with a chain length and has no logic of its own.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "BotTrick_", menuName = "SuperSpellSaga/Bots/Bot Trick", order = 1)]
public class BotTrickDefinition : ScriptableObject
{
   public SpellDefinition Spell;
   public int ChainLength;
}
