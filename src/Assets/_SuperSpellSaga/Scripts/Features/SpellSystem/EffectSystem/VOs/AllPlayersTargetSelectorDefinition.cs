/*
 * Asset type, creatable from the Unity Create menu, whose selector passes the target list to the
 * player model's GetPlayers; the base class builds that selector once and reuses it.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "TargetSelector_AllPlayers", menuName = "SuperSpellSaga/Spells/Targets/All Players", order = 1)]
    public class AllPlayersTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new AllPlayersTargetSelector();
        }
    }
}
