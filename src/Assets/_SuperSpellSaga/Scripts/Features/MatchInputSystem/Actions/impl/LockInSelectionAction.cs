/*
 * Ends a spell chain by locking it in. Visualize checks the preview chain for this action chain id
 * and plays either cast or invalid feedback on its entries. It then clears candidate highlights on
 * the whole grid and sends an update signal. Execute swaps the owner's current chain for a new
 * empty one before checking the old one, then dispatches a locked-in or failed signal. Both
 * methods return true whatever the result. The nested Serializer writes owner id, action chain id,
 * creation tick and execution turn.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Persistence.Serializers.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl
{
    public class LockInSelectionAction : ASpellChainAction
    {
        public LockInSelectionAction(SuperSpellPlayer player, ObscuredInt executionTurn)
            : base(player, executionTurn)
        {
        }

        public override ObscuredBool FinishesActionChain
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            return string.Format("[AC {0}][LockInSelectionAction] Player '{1}'", this.ActionChainId, Owner.PlayerProfile.PlayerName);
        }

        public override ObscuredBool Visualize()
        {
            SpellChain chain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).GetPreviewSpellChain(this.ActionChainId);
            if (GlobalContext.GetService<MatchInputService>().IsSpellChainValid(chain, true))
            {
                GlobalContext.GetService<MatchLogger>().Log("Valid spell chain! Happy to preview it <3");
                // Each entry gets the cast callback with the whole chain and the turn the action
                // runs on.
                foreach (IGridEntry entry in chain.Entries)
                {
                    entry.Attachment.InteractionEventDispatcher.OnCast(chain, ExecutionTurn);
                }
            }
            else
            {
                foreach (IGridEntry entry in chain.Entries)
                {
                    entry.Attachment.InteractionEventDispatcher.OnRemovedFromSpellChain();
                    entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
                }
                GlobalContext.GetService<MatchLogger>().Log("Spell chain isnt valid :( Can not preview it....");
                // The invalid preview is emptied after the entries are notified, so the update
                // signal below carries an empty chain.
                chain.Entries.Clear();
            }

            // Runs on both paths: every entry in the owner's grid loses its candidate state, not
            // only the chain entries.
            this.ClearCandidates();
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().Dispatch(chain, EActionTypes.LockIn);
            return true;
        }

        private void ClearCandidates()
        {
            IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(Owner);
            foreach (GridEntry entry in grid.GetEntries())
            {
                entry.Attachment.InteractionEventDispatcher.SetCandidateState(ECandidateStates.None);
            }
        }

        public override ObscuredBool Execute()
        {
            // The old chain is captured before it is replaced, so the check and the locked-in
            // signal use the chain the player built.
            SpellChain chain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).CurrentSpellChain;
            // The replacement happens before the check, so the owner starts a new chain whether or
            // not the lock-in succeeds.
            GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).CurrentSpellChain = new SpellChain(Owner);

            if (GlobalContext.GetService<MatchInputService>().IsSpellChainValid(chain, true))
            {
                GlobalContext.GetService<MatchLogger>().Log(string.Format("{0} Execute lock in successful", this));
                GlobalContext.GetSignal<SpellChainLockedInSignal>().Dispatch(chain);
            }
            else
            {
                // RESTORE SPELL CHAIN TO PREVIEW CHAIN TO SHOW IT TO PLAYER
                chain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).GetPreviewSpellChain(this.ActionChainId);
                // END RESTORING

                GlobalContext.GetSignal<SpellChainLockInFailedSignal>().Dispatch(chain);
                GlobalContext.GetService<MatchLogger>().Log(string.Format("{0} Execute lock in failed!", this));
                foreach (IGridEntry entry in chain.Entries)
                {
                    entry.Attachment.InteractionEventDispatcher.OnRemovedFromSpellChain();
                    entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
                }
            }

            // Always true; a failed lock-in is reported through SpellChainLockInFailedSignal, not
            // the return value.
            return true;
        }

        public class Serializer : ISerializer<LockInSelectionAction>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();

            public void Serialize(System.IO.BinaryWriter writer, LockInSelectionAction value)
            {
                this.playerIdSerializer.Serialize(writer, value.Owner.PlayerId);
                // Only the fields shared by all actions are written, in the same order Deserialize
                // reads them.
                writer.Write(value.ActionChainId);
                writer.Write(value.CreationTick);
                writer.Write(value.ExecutionTurn);
            }

            public LockInSelectionAction Deserialize(System.IO.BinaryReader reader)
            {
                var ownerId = this.playerIdSerializer.Deserialize(reader);
                var owner = GlobalContext.GetModel<IPlayerModel>().GetPlayer(ownerId);
                var actionChainId = (ObscuredInt)reader.ReadInt32();
                var creationTick = (ObscuredInt)reader.ReadInt32();
                var executionTurn = (ObscuredInt)reader.ReadInt32();
                // The initializer restores the serialized chain id and tick after construction.
                return new LockInSelectionAction(owner, executionTurn) { ActionChainId = actionChainId, CreationTick = creationTick };
            }
        }
    }
}
