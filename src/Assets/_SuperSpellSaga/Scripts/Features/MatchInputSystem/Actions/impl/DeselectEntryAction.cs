/*
 * Removes entries from the owner's spell chain when the player picks an entry at an allowed
 * position. Visualize works on the preview chain for this action chain id: it notifies removed
 * entries, dispatches update signals and reports whether anything was removed. Execute applies the
 * same removal to the current chain and sends no signals. The nested Serializer writes owner id,
 * action chain id, creation tick, execution turn and entry id, and Deserialize reads them back in
 * the same order.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Persistence.Serializers.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl
{
    public class DeselectEntryAction : AEntrySelectionAction
    {
        public DeselectEntryAction(SuperSpellPlayer player, ObscuredInt executionTurn, ObscuredInt entryId)
            : base(player, executionTurn, entryId)
        {
        }

        public override string ToString()
        {
            return string.Format("[AC {0}][DeselectEntryAction] Player '{1}' Entry '{2}'", this.ActionChainId, Owner.PlayerProfile.PlayerName, this.EntryId);
        }

        protected override ObscuredBool Visualize(IGridEntry entry)
        {
            SpellChain chain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).GetPreviewSpellChain(this.ActionChainId);   // get a preview of the spell chain before the deselection happens
            // An entry that is not in the chain changes nothing and reports failure.
            if (!chain.ContainsEntry(entry))
            {
                return false;
            }
            // The preview chain is modified in place, so later previews for this action chain id
            // see the shortened chain.
            List<IGridEntry> removedEntries = this.RemoveGridEntriesFromChain(chain, entry);
            foreach (IGridEntry removedEntry in removedEntries)
            {
                removedEntry.Attachment.InteractionEventDispatcher.OnRemovedFromSpellChain();
            }

            // The update signal is only sent when the chain actually changed.
            if (removedEntries.Count > 0)
            {
                GlobalContext.GetSignal<SpellChainUpdatedSignal>().Dispatch(chain, EActionTypes.Deselect);
            }

            if (chain.ChainLength == 0) // if empty spell chain
            {
                GlobalContext.GetSignal<UpdateGridCandidatesSignal>().Dispatch();
            }

            // Also false when the entry is in the chain but not at index 0 or Count-2, since
            // nothing is removed then.
            return removedEntries.Count > 0;
        }

        protected override ObscuredBool Execute(IGridEntry entry)
        {
            SpellChain chain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).CurrentSpellChain;
            if (chain.ContainsEntry(entry))
            {
                this.RemoveGridEntriesFromChain(chain, entry);
                // Returns true whenever the entry is in the chain, even if its position causes no
                // removal, unlike Visualize.
                return true;
            }
            return false;
        }

        private List<IGridEntry> RemoveGridEntriesFromChain(SpellChain chain, IGridEntry selectedEntry)
        {
            List<IGridEntry> removedEntries = new List<IGridEntry>();
            // The entry is known to be present, so the index is never -1 here.
            int selectedEntryIndex = chain.Entries.IndexOf(selectedEntry);

            // They can click on first entry to remove whole spell chain
            // They can click on second to last (last of current spell chain) to remove current cast
            if (selectedEntryIndex == 0 || selectedEntryIndex == chain.Entries.Count - 2)
            {
                // Walks backward so that RemoveAt never shifts indices not yet visited. The
                // selected entry itself stays. Example: with 5 entries, index 0 removes indices
                // 4,3,2,1 and index 3 removes index 4 only. With 2 entries index 0 is also
                // Count-2. With 1 entry nothing is removed. removedEntries ends up in reverse
                // chain order.
                for (int index = chain.Entries.Count - 1; index > selectedEntryIndex; index--)
                {
                    removedEntries.Add(chain.Entries[index]);
                    chain.Entries.RemoveAt(index);
                }
            }
            return removedEntries;
        }

        public class Serializer : ISerializer<DeselectEntryAction>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();

            public void Serialize(System.IO.BinaryWriter writer, DeselectEntryAction value)
            {
                this.playerIdSerializer.Serialize(writer, value.Owner.PlayerId);
                // The field order here must match the read order in Deserialize exactly.
                writer.Write(value.ActionChainId);
                writer.Write(value.CreationTick);
                writer.Write(value.ExecutionTurn);
                writer.Write(value.EntryId);
            }

            public DeselectEntryAction Deserialize(System.IO.BinaryReader reader)
            {
                var ownerId    = this.playerIdSerializer.Deserialize(reader);
                // The owner is rebuilt from its serialized PlayerId through the player model.
                var owner      = GlobalContext.GetModel<IPlayerModel>().GetPlayer(ownerId);
                var actionChainId   = (ObscuredInt)reader.ReadInt32();
                var creationTick     = (ObscuredInt)reader.ReadInt32();
                var executionTurn     = (ObscuredInt)reader.ReadInt32();
                var entryId     = (ObscuredInt)reader.ReadInt32();
                // The initializer replaces ActionChainId and CreationTick with the serialized
                // values after the constructor runs.
                return new DeselectEntryAction(owner, executionTurn, entryId) { ActionChainId = actionChainId, CreationTick = creationTick };
            }
        }
    }
}
