/*
 * Writes a fixed message to the Unity console with a "[DebugLogSpellEffect]" prefix and finishes
 * immediately, so it can serve as a marker step inside sequences to show when execution reaches
 * that point.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class DebugLogSpellEffect : ASpellEffect
    {
        readonly string log;

        public DebugLogSpellEffect(string log)
        {
            this.log = log;
        }

        public override void Execute(SpellCastVO castVo)
        {
            Debug.Log("[DebugLogSpellEffect] " + log);
            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            return new DebugLogSpellEffect(log);
        }
    }
}
