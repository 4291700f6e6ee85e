/*
 * Abstract ScriptableObject base whose subclasses turn a spell chain into an anti-cheat obscured
 * integer charge value.
 */
#region using
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
#endregion
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    public abstract class ASpellChargeCalculationDefinition : ScriptableObject
    {
        public abstract ObscuredInt CalculateSpellCharge(ISpellChain spellChain);
    }
}
