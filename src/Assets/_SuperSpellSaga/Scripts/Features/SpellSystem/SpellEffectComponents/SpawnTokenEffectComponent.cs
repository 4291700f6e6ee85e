/*
 * Spawns a token entry on a target player's grid when the grid has room. Execute checks the grid
 * model first. It then dispatches a spawn signal carrying a new token attachment, owned by Caster,
 * with the configured definition and the given level; Spawner is recorded on the request as the
 * spawning player.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffectComponents
{
    public class SpawnTokenEffectComponent
    {
        public ESpawnSources Source;

        public SpawnTokenEffectComponent(ESpawnSources source, TokenDefinition tokenDefinition)
        {
            this.Source = source;
            TokenDefinition = tokenDefinition;
        }

        public TokenDefinition TokenDefinition { get; set; }

        /// <summary>
        /// Neither Caster nor Spawner is set by the constructor, and the two may differ.
        /// </summary>
        public SuperSpellPlayer Caster { get; set; }

        public SuperSpellPlayer Spawner { get; set; }

        public bool Execute(SuperSpellPlayer target, ObscuredInt tokenLevel)
        {
            IGridModel gridModel = GlobalContext.GetModel<IGridModel>();

            // A full grid sends no signal and returns false. True means only that the spawn was
            // requested.
            if (!gridModel.GetGrid(target).IsFull)
            {
                GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(
                    new GridEntrySpawnVO(Source, target, Spawner, 
                    new TokenEntryAttachment(Caster, TokenDefinition, tokenLevel)));

                return true;
            }

            return false;
        }
    }
}
