/*
 * Stores parameterless callbacks per turn phase, keyed by the phase's int value, so other code can
 * fetch and run everything registered for a phase. Commands are stored as their Execute delegates.
 * The same action may be registered more than once and then runs once per registration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClassExtensions.Extensions;
using Assets._SuperSpellSaga.Scripts.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using GameUtilities.Communication.Commands.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
	public class TurnPhaseModel : ITurnPhaseModel
	{
		public readonly Dictionary<int, List<Action>> actionLookUp;

		public TurnPhaseModel()
		{
			actionLookUp = new Dictionary<int, List<Action>>();
		}

		public IEnumerable<Action> GetActionsOfPhase(ETurnPhases phase)
		{
			if (actionLookUp.TryGetValue((int) phase, out List<Action> registeredActions))
			{
				// The stored list itself is returned, so registering or unregistering while a
				// caller enumerates it changes that list during enumeration.
				return registeredActions;
			}

			return IEnumerableExtensions.Empty<System.Action>();
		}

		public void RegisterAction(ETurnPhases phase, Action action)
		{
			var registeredActions = actionLookUp.GetOrAdd((int) phase);
			registeredActions.Add(action);
		}

		public void UnregisterAction(ETurnPhases phase, Action action)
		{
			if (actionLookUp.TryGetValue((int) phase, out List<Action> registeredActions))
			{
				// List.Remove drops only the first matching entry; an action registered twice
				// needs two removals.
				registeredActions.Remove(action);
			}
		}

		public void RegisterCommand(ETurnPhases phase, ICommand command)
		{
			RegisterAction(phase, command.Execute);
		}

		public void UnregisterCommand(ETurnPhases phase, ICommand command)
		{
			// A new Execute delegate on the same command equals the registered one, so this
			// removes it.
			UnregisterAction(phase, command.Execute);
		}
	}
}
