/*
 * Base for spell-chain actions in a match. Each action is stamped with its owner, the owner's
 * current action chain id, a target turn and the match tick at creation. Subclasses decide whether
 * the action ends its chain and how it is visualized and executed. Cancel resets the owner's
 * in-progress spell chain and notifies each entry of the preview chain that matches this action's
 * chain id.
 */
using GameUtilities.Communication.Registries.impl;

using CodeStage.AntiCheat.ObscuredTypes;

using System.Diagnostics.CodeAnalysis;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl {
    using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
    using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
    using api;

    using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

    public abstract class ASpellChainAction : IAction {
        #region Abstract
        #region Properties
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public abstract ObscuredBool FinishesActionChain {
            get;
        }
        #endregion

        #region Methods
        public abstract ObscuredBool Visualize();

        public abstract ObscuredBool Execute();
        #endregion
        #endregion

        #region Interface
        #region Properties
        public ObscuredInt ActionChainId {
            get;
            set;
        }

        public SuperSpellPlayer Owner {
            get;
            private set;
        }

        public ObscuredInt CreationTick {
            get;
            set;
        }

        public ObscuredInt ExecutionTurn {
            get;
            private set;
        }
        #endregion

        #region Methods
        protected ASpellChainAction(SuperSpellPlayer owner, ObscuredInt executionTurn) {
            // The id is read once, so the action joins whichever chain is current for its owner at
            // construction; only the public setter can move it later.
            ActionChainId = GlobalContext.GetModel<IMatchActionModel>().GetCurrentActionChainId(owner);
            Owner = owner;
            ExecutionTurn = executionTurn;

            CreationTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
        }

        public void Cancel() {
            // The current chain is replaced with an empty one, while the preview chain is looked
            // up separately by ActionChainId. Each of its entries gets the removal notice and then
            // the invalid-interaction notice.
            GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).CurrentSpellChain = new SpellChain(Owner);
            SpellChain previewSpellChain = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Owner).GetPreviewSpellChain(ActionChainId);
            
            foreach(IGridEntry entry in previewSpellChain.Entries) {
                entry.Attachment.InteractionEventDispatcher.OnRemovedFromSpellChain();
                entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
            }
        }
        #endregion
        #endregion
    }
}
