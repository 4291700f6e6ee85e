/*
 * Declares registration of plain callbacks and of commands against turn phases. To remove one,
 * pass the same phase and the same delegate or command instance that was given at registration.
 */
using System;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Models.api;

using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api
{
	public interface ITurnPhaseModel : IModel
	{
		void RegisterAction(ETurnPhases phase, Action action);
		void UnregisterAction(ETurnPhases phase, Action action);

		void RegisterCommand(ETurnPhases phase, ICommand command);
		void UnregisterCommand(ETurnPhases phase, ICommand command);
	}
}
