/*
 * A per-attachment hub for interaction events. Each method dispatches one signal with its
 * arguments, and consumers subscribe through the read-only ISignal properties, so only code
 * holding the dispatcher can fire events. The events cover candidate state changes, joining or
 * leaving a spell chain, casting with an execution turn, consumption with cast details, invalid
 * interactions and an entry reaching its position. ClearListeners empties all seven signals, and
 * AGridEntryAttachment calls it on detach so that handlers bound during one grid stay do not fire
 * later.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class GridEntryInteractionEventDispatcher
	{
		#region Properties

		public ISignal<ECandidateStates>    CandidateStateUpdatedSignal               { get { return this.candidateUpdatedSignal; }               }
		public ISignal<ISpellChain>          AddedToSpellChainSignal                   { get { return this.addedToSpellChainSignal; }                   }
		/// <summary>
		/// This signal carries no payload, unlike the added signal, so a listener must keep any
		/// chain it was given earlier.
		/// </summary>
		public ISignal                    RemovedFromSpellChainSignal               { get { return this.removedFromSpellChainSignal; }               }
		public ISignal<SpellCastVO>            OnConsumedSignal                          { get { return this.onConsumedSignal; }                          }
		public ISignal<ISpellChain, ObscuredInt> CastSignal                                { get { return this.castSignal; }                                }
		public ISignal                    InvalidInteractionSignal                  { get { return this.invalidInteractionSignal; }                  }
		public ISignal                    EntryReachedPositionSignal                { get { return this.entryReachedPositionSignal; }                }

		#endregion

		#region Members

		public void SetCandidateState(ECandidateStates candidateState)
		{
			this.candidateUpdatedSignal.Dispatch(candidateState);
		}

		public void OnAddedToSpellChain(ISpellChain spellChain)
		{
			this.addedToSpellChainSignal.Dispatch(spellChain);
		}

		public void OnRemovedFromSpellChain()
		{
			this.removedFromSpellChainSignal.Dispatch();
		}

		public void OnCast(ISpellChain spellChain, ObscuredInt executionTurn)
		{
			this.castSignal.Dispatch(spellChain, executionTurn);
		}

		public void OnConsumed(SpellCastVO spellCastVo)
		{
			this.onConsumedSignal.Dispatch(spellCastVo);
		}

		public void OnInvalidInteraction()
		{
			this.invalidInteractionSignal.Dispatch();
		}

		public void OnEntryReachedPosition()
		{
			this.entryReachedPositionSignal.Dispatch();
		}

		/// <summary>
		/// The listener lists are emptied but the signal objects stay, so the dispatcher can be
		/// subscribed to again after the attachment is reattached.
		/// </summary>
		public void ClearListeners()
		{
			this.candidateUpdatedSignal.ClearListeners();
			this.addedToSpellChainSignal.ClearListeners();
			this.removedFromSpellChainSignal.ClearListeners();
			this.castSignal.ClearListeners();
			this.invalidInteractionSignal.ClearListeners();
			this.onConsumedSignal.ClearListeners();
			this.entryReachedPositionSignal.ClearListeners();
		}

		#endregion


		/// <summary>
		/// Each signal is created once with the dispatcher and never replaced. The property getters
		/// therefore always return the same instance, and subscriptions made through them stay
		/// valid until ClearListeners.
		/// </summary>
		private readonly Signal                     invalidInteractionSignal   = new Signal();
		private readonly Signal                     entryReachedPositionSignal = new Signal();
		private readonly Signal<ECandidateStates> candidateUpdatedSignal     = new Signal<ECandidateStates>();
		private readonly Signal<ISpellChain>       addedToSpellChainSignal    = new Signal<ISpellChain>();
		private readonly Signal                 removedFromSpellChainSignal   = new Signal();
		private readonly Signal<SpellCastVO>         onConsumedSignal           = new Signal<SpellCastVO>();
		private readonly Signal<ISpellChain, ObscuredInt> castSignal                 = new Signal<ISpellChain, ObscuredInt>();
	}
}
