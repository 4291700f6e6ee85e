/*
 * Schedules callbacks by tick number and converts ticks into seconds for the current match.
 * MatchTickSignal drives it: on each tick it runs and drops the callbacks stored under the model's
 * CurrentTick. Scheduled callbacks live in a dictionary keyed by tick, with several callbacks for
 * one tick combined into one multicast delegate. Timing reads CurrentTick and LastTickTimeStamp
 * from the shared MatchStateModel, so these must be updated before the signal fires.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services
{
	public class MatchTickService : AModelService<MatchStateModel, IMatchStateModel>
	{
		private readonly Dictionary<int, Action> callbacks;

		public MatchTickService(MatchStateModel model) : base(model)
		{
			GlobalContext.GetSignal<MatchTickSignal>().AddListener(OnMatchTick);
			callbacks = new Dictionary<int, Action>();
		}

        public int GetTicksPerTurn()
		{
			return (int)MatchTypes.TICKS_PER_TURN;
		}

		public ObscuredInt GetFirstTickOfTurn(int turn)
		{
			// Turns start on multiples of the ticks per turn; with 4 ticks per turn, turn 3 starts
			// at tick 12.
			return turn * GetTicksPerTurn();
		}

		public ObscuredFloat GetTimeTilTick(int tick)
		{
			// Ticks already reached or passed give 0 instead of a negative time.
			int ticksTilTick = tick - model.CurrentTick;
			
			if (ticksTilTick <= 0)
			{
				return 0;
			}

			var timeTilTick = ticksTilTick * (float)GetTickDuration();
			// Time already spent in the current tick is subtracted; three ticks ahead with 0.5 s
			// ticks and 0.2 s elapsed gives 1.5 - 0.2 = 1.3 s.
			return timeTilTick - (float) GetPassedTimeOfCurrentTick();
		}

		public ObscuredFloat GetTimeTilFutureTick(int tickOffset)
		{
			return GetTimeTilTick(model.CurrentTick + tickOffset);
		}

		public ObscuredFloat GetRemainingTimeOfCurrentTick()
		{
			var tickTime = (float) GetPassedTimeOfCurrentTick();
			return GetTickDuration() - tickTime;
		}

		public ObscuredFloat GetPassedTimeOfCurrentTick()
		{
			var timeOfTick = Time.time - model.LastTickTimeStamp;

			return timeOfTick;
		}

		public ObscuredFloat GetTickDuration(int ticks)
		{
			return ticks * (float)GetTickDuration();
		}

		public ObscuredFloat GetTickDuration()
		{
			// Tick length is the turn time split evenly over the turn's ticks.
			return (float)MatchTypes.TURN_TIME / (int)MatchTypes.TICKS_PER_TURN;
		}

		public void DelayCall(int delayInTicks, Action callback)
		{
			int tick = model.CurrentTick + delayInTicks;
			ExecuteInTick(tick, callback);
		}

		public void StartWithNextTick(Action callback)
		{
			int tick = model.CurrentTick + 1;
			ExecuteInTick(tick, callback);
		}

		public void ExecuteInTick(int tick, Action callback)
		{
			int currentTick = model.CurrentTick;
			// A tick that is current or past runs the callback right away instead of storing it.
			if (tick <= currentTick)
			{
				callback();
				return;
			}

			if (!callbacks.TryGetValue(tick, out var currentCallbacks))
			{
				currentCallbacks = callback;
			}
			else
			{
				// Adding to the existing delegate keeps every callback for that tick, in
				// scheduling order.
				currentCallbacks += callback;
			}

			callbacks[tick] = currentCallbacks;
		}

		public void RemoveCallback(int tick, Action callback)
		{
			if (callbacks.TryGetValue(tick, out var currentCallback))
			{
				currentCallback -= callback;
				// The key is dropped once its last callback is removed, so OnMatchTick finds no
				// empty entry.
				if (currentCallback == null)
				{
					callbacks.Remove(tick);
				}
				else
				{
					callbacks[tick] = currentCallback;
				}
			}
		}

		private void OnMatchTick()
		{
			int currentTickAfterUpdate = model.CurrentTick;

			if (callbacks.TryGetValue(currentTickAfterUpdate, out var callback))
			{
				// Only the exact current tick is checked, so callbacks are run just when
				// CurrentTick equals their stored tick.
				callback();
				callbacks.Remove(currentTickAfterUpdate);
			}
		}
	}
}
