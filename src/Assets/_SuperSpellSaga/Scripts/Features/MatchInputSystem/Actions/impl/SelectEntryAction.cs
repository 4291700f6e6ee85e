/*
 * Adds one grid entry to a player's spell chain in two phases. Visualize works on the preview
 * chain stored for this action's chain id and gives the entry and listeners immediate feedback.
 * Execute appends to the player's current chain with the same MatchInputService eligibility check
 * but gives no feedback. Both return whether the entry was accepted. The nested Serializer writes
 * the owner's player id and then four values in a fixed order, and Deserialize reads them back in
 * that order, so the two methods must always change together.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Registries.impl;

using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl
{
    public class SelectEntryAction : AEntrySelectionAction
    {
        public SelectEntryAction(SuperSpellPlayer player, ObscuredInt executionTurn, ObscuredInt entryId)
            : base(player, executionTurn, entryId)
        {
        }

        public override string ToString()
        {
            return string.Format("[AC {0}][SelectEntryAction] Player '{1}' Entry '{2}'", ActionChainId, Owner.PlayerProfile.PlayerName, EntryId);
        }

        /// <summary>
        /// Preview path. If the service accepts the entry, it is appended, its attachment is told
        /// it joined the chain, and SpellChainUpdatedSignal goes out tagged Select. If refused, the
        /// chain is left unchanged and the entry only gets the invalid-interaction notice, so a
        /// rejected tap still shows feedback.
        /// </summary>
        protected override ObscuredBool Visualize(IGridEntry entry)
        {
            SpellChain spellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).GetPreviewSpellChain(ActionChainId);

            if (GlobalContext.GetService<MatchInputService>().CanEntryBeAddedToSpellChain(spellChain, entry))
            {
                spellChain.Entries.Add(entry);
                entry.Attachment.InteractionEventDispatcher.OnAddedToSpellChain(spellChain);

                GlobalContext.GetSignal<SpellChainUpdatedSignal>().Dispatch(spellChain, EActionTypes.Select);

                // Grid candidates are refreshed only when ChainLength reads 1 after the add,
                // meaning this entry started the chain; later additions skip the refresh.
                if ((int) spellChain.ChainLength == 1)
                {
                    GlobalContext.GetSignal<UpdateGridCandidatesSignal>().Dispatch();
                }
                return true;
            }

            entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
            return false;
        }

        /// <summary>
        /// Execution path works on CurrentSpellChain, not on the per-chain-id preview chain. It has
        /// no visual side effects, since visualization happens separately (for remote players the
        /// executor calls Visualize first).
        /// </summary>
        protected override ObscuredBool Execute(IGridEntry entry)
        {
            SpellChain spellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).CurrentSpellChain;

            if (GlobalContext.GetService<MatchInputService>().CanEntryBeAddedToSpellChain(spellChain, entry))
            {
                spellChain.Entries.Add(entry);
                return true;
            }
            return false;
        }

        #region Serializer

        public class Serializer : ISerializer<SelectEntryAction>
        {
            private readonly ISerializer<global::Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities.PlayerId>
                playerIdSerializer = new global::Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities.
                    PlayerId.Serializer();

            #region ISerializer<SelectEntryAction> Members

            /// <summary>
            /// This sequence is the wire format: player id, ActionChainId, CreationTick,
            /// ExecutionTurn, EntryId. Deserialize reads the last four back as Int32 in exactly
            /// this order.
            /// </summary>
            public void Serialize(System.IO.BinaryWriter writer, SelectEntryAction value)
            {
                playerIdSerializer.Serialize(writer, value.Owner.PlayerId);
                writer.Write(value.ActionChainId);
                writer.Write(value.CreationTick);
                writer.Write(value.ExecutionTurn);
                writer.Write(value.EntryId);
            }

            public SelectEntryAction Deserialize(System.IO.BinaryReader reader)
            {
                var playerId = playerIdSerializer.Deserialize(reader);
                // The owner is looked up by the deserialized id, so the player must already be
                // known to the player model when an action is read.
                var player = GlobalContext.GetModel<Common.api.IPlayerModel>().GetPlayer(playerId);

                int actionChainId = reader.ReadInt32();
                int creationTick = reader.ReadInt32();
                int executionTurn = reader.ReadInt32();
                int entryId = reader.ReadInt32();

                // ActionChainId and CreationTick are not constructor parameters, so they are
                // restored through the initializer after construction.
                return new SelectEntryAction(player, executionTurn, entryId)
                {
                    ActionChainId = actionChainId,
                    CreationTick = creationTick
                };
            }

            #endregion
        }

        #endregion
    }
}
