/*
 * Removes expired tokens from the token model, but only while its UpdateTokens flag is set. Each
 * run reads the match's current tick and copies the tokens into a pooled temporary list. It then
 * walks that copy and destroys every token that has a lifetime, has reached its destruction tick
 * and is not in its owner's current spell chain. Each destroyed token is removed from the model
 * and sent out in a destroy signal with a timeout source.
 */
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Commands
{
    public class UpdateTokensCommand : ICommand
    {
        private readonly TokenModel model;

        public UpdateTokensCommand(TokenModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            if(model.UpdateTokens)
            {
                var currentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;

                // Looping over a copy lets entries be removed from model.Tokens inside the loop.
                var tempTokenList = ListPool<TokenEntryAttachment>.Get();
                tempTokenList.AddRange(model.Tokens);

                foreach(var tokenEntry in tempTokenList)
                {
                    // Tokens whose lifetime is None never expire here.
                    if(tokenEntry.Definition.LifeTime == ETokenLifeTimes.None)
                        continue;

                    // For example, a token due at tick 10 goes at tick 10 or later. If it is
                    // locked, it stays and is checked again on the next run.
                    if((int)tokenEntry.DestructionTick <= (int)currentTick && !IsTokenLocked(tokenEntry))
                    {
                        GlobalContext.GetService<MatchLogger>().Log("Destroying token {0} because his life is over!", tokenEntry.GridEntry.Id);

                        model.Tokens.Remove(tokenEntry);

                        GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(
                            tokenEntry.GridEntry, 
                            new GridEntryDestroyEventVO(EDestructionSources.Timeout, tokenEntry.Owner, tokenEntry.ManaType));
                    }
                }

                // Returns the temporary list to its pool once the loop no longer needs it.
                tempTokenList.Pool();
            }
        }

        /// <summary>
        /// A token counts as locked while its grid entry is part of its owner's spell chain in
        /// progress.
        /// </summary>
        private bool IsTokenLocked(TokenEntryAttachment tokenEntry)
        {
            ISpellChain playerSpellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(tokenEntry.Owner).CurrentSpellChain;
            return playerSpellChain.ContainsEntry(tokenEntry.GridEntry);
        }
    }
}
