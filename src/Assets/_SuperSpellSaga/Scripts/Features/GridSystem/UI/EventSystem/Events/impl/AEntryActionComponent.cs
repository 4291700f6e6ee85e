/*
 * Base component that subscribes to a grid entry's event signal, keeps events of type T that the
 * subclass accepts, and queues itself with the entry's action handler at the event's priority.
 * Execute rebuilds the subclass's step list and runs each step's coroutine in turn.
 * CancelExecution stops the current step. Awake must run before SetData or any event, because it
 * finds the sibling components in the parents.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
	public abstract class AEntryActionComponent<T> : ARendererComponent<IGridEntry>, IEntryAction where T : class, IGridEntryEventVO
	{
		protected AGridEntryVisualizer visualizer { get; private set; }
		protected GridVisualizer gridVisualizer
		{
			get { return visualizer.GridVisualizer; }
		}
		protected GridEntryAnimator animator { get; private set; }
		protected GridEntrySlotHandler slotHandler { get; private set; }
		protected IGridEntry gridEntry { get; private set; }
		protected T eventVo { get; private set; }
		
		private GridEntryActionHandler actionHandler;
		private List<IActionStep> actionSteps;

		private IActionStep runningActionStep;

		protected abstract bool IsValidEvent(T eventVo);
		protected abstract void CreateActionSteps(List<IActionStep> container);

		protected virtual void Awake()
		{
			visualizer = GetComponentInParent<AGridEntryVisualizer>();
			slotHandler = GetComponentInParent<GridEntrySlotHandler>();
			actionHandler = GetComponentInParent<GridEntryActionHandler>();
			animator = GetComponentInParent<GridEntryAnimator>();
			actionSteps = new List<IActionStep>();
		}

		public override void SetData(IGridEntry data)
		{
			// Detaching first keeps this component subscribed to at most one entry. Passing null
			// only unsubscribes.
			if (gridEntry != null)
			{
				DetachFrom(gridEntry);
			}
			gridEntry = data;
			if (gridEntry != null)
			{
				AttachTo(gridEntry);
			}
		}

		public IEnumerator Execute()
		{
			InitializeExecution();
			// Clearing first keeps steps from a previous run from being executed again.
			actionSteps.Clear();
			CreateActionSteps(actionSteps);
			foreach (var actionStep in actionSteps)
			{
				runningActionStep = actionStep;
				var actionEnumerator = runningActionStep.Execute();
				// A step that returns null has no coroutine, so it is treated as finished at once.
				if (actionEnumerator != null)
				{
					yield return StartCoroutine(actionEnumerator);
				}
			}
			runningActionStep = null;
		}

		public virtual void CancelExecution()
		{
			// This does nothing when no step is running, so it is harmless to call after
			// completion.
			if (runningActionStep != null)
			{
				StopAllCoroutines();
				runningActionStep.CancelExecution();
				runningActionStep = null;
			}
		}

		protected virtual void InitializeExecution()
		{
			
		}

		private void AttachTo(IGridEntry gridEntry)
		{
			gridEntry.EventSignal.AddListener(OnEventOccured);
		}

		private void DetachFrom(IGridEntry gridEntry)
		{
			gridEntry.EventSignal.RemoveListener(OnEventOccured);
		}

		private void OnEventOccured(IGridEntryEventVO eventVo)
		{
			// An event that is not a T makes the cast null and is ignored.
			var convertedEventVo = eventVo as T;
			if (convertedEventVo != null && IsValidEvent(convertedEventVo))
			{
				// A later accepted event overwrites this one, even if the queued action has not
				// run yet.
				this.eventVo = convertedEventVo;
				actionHandler.EnqueueAction(this, (int)eventVo.EventPriority);
			}
		}
	}
}
