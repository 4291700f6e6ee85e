/*
 * Runs delayed and repeating callbacks on a clock that UnityUpdateSignal advances. The AddTimer
 * overloads wrap typed actions as a Delegate plus an argument array and store them in a TimerInfo.
 * The returned TimerHandle, compared by id, is the key RemoveTimer uses. Each Update adds the
 * elapsed seconds to the service's own clock and fires every timer whose NextTrigger has been
 * reached. One-shot timers are then dropped and repeating ones are rescheduled.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Galbezo.Scripts.Logger;
using GameUtilities.Communication.Services.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Services {
    /// <summary>
    /// Opaque key for a timer. Two handles are equal when their ids match, and the ids come from
    /// the service's counter starting at 1.
    /// </summary>
    public class TimerHandle {
        readonly int _id;

        public TimerHandle(int id) {
            _id = id;
        }

        public override bool Equals(object obj) {
            var other = obj as TimerHandle;
            if (other == null) {
                return false;
            }
            return _id == other._id;
        }

        public override int GetHashCode() {
            return _id;
        }
    }

    /// <summary>
    /// Mutable state for one scheduled timer. NextTrigger is measured in the service's clock
    /// seconds, and Args is passed to Del each time it fires.
    /// </summary>
    class TimerInfo {
        public TimerHandle Handle {
            get; set;
        }

        public Delegate Del {
            get; set;
        }

        public float Delay {
            get; set;
        }

        public bool Repeat {
            get; set;
        }

        public bool ExactDelay {
            get; set;
        }

        public float NextTrigger {
            get; set;
        }

        public object[] Args {
            get; set;
        }
    }


    public class TimerService : IService {
        static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(TimerService));

        bool _bIsRunning = true;
        float _currentSeconds = 0f;

        /// <summary>
        /// Incremented before use, so the first handle gets id 1.
        /// </summary>
        int _currentTimerHandleId = 0;
        List<TimerInfo> _timerList;
        /// <summary>
        /// Reused snapshot of _timerList, so callbacks can add or remove timers while Update
        /// iterates. Timers added during an update wait for the next one.
        /// </summary>
        readonly List<TimerInfo> _timerUpdateList;


        public TimerService() {
            _timerList = new List<TimerInfo>();
            _timerUpdateList = new List<TimerInfo>();
            GlobalContext.Signals.Get<UnityUpdateSignal>().AddListener(Update);
        }


        public TimerHandle AddTimer(Action aDel, float delay, bool repeat = false, float firstDelay = -1, bool exactDelay = false) {
            var asDelegated = (Delegate) aDel;
            return AddTimer(asDelegated, delay, repeat, firstDelay, exactDelay);
        }

        public TimerHandle AddTimer<T1>(Action<T1> aDel, float delay, bool repeat, float firstDelay, bool exactDelay, T1 t1) {
            var asDelegated = (Delegate) aDel;
            return AddTimer(asDelegated, delay, repeat, firstDelay, exactDelay, t1);
        }
        
        public TimerHandle AddTimer<T1, T2>(Action<T1, T2> aDel, float delay, bool repeat, float firstDelay, bool exactDelay, T1 t1, T2 t2) {
            var asDelegated = (Delegate) aDel;
            return AddTimer(asDelegated, delay, repeat, firstDelay, exactDelay, t1, t2);
        }
        
        public TimerHandle AddTimer<T1, T2, T3>(Action<T1, T2, T3> aDel, float delay, bool repeat, float firstDelay, bool exactDelay, T1 t1, T2 t2, T3 t3) {
            var asDelegated = (Delegate) aDel;
            return AddTimer(asDelegated, delay, repeat, firstDelay, exactDelay, t1, t2, t3);
        }
        
        public TimerHandle AddTimer<T1, T2, T3, T4>(Action<T1, T2, T3, T4> aDel, float delay, bool repeat, float firstDelay, bool exactDelay, T1 t1, T2 t2, T3 t3, T4 t4) {
            var asDelegated = (Delegate) aDel;
            return AddTimer(asDelegated, delay, repeat, firstDelay, exactDelay, t1, t2, t3, t4);
        }
        
        /// <summary>
        /// Returns null and schedules nothing for a null delegate or a negative delay. A negative
        /// firstDelay means delay is used for the first wait: at clock 10 with delay 2 the first
        /// trigger is 12, while firstDelay 0 fires on the next Update.
        /// </summary>
        public TimerHandle AddTimer(Delegate del, float delay, bool repeat = false, float firstDelay = -1, bool exactDelay = false, params object[] args) {

            if (del == null) {
                return null;
            }
            if (delay < 0) {
                return null;
            }

            var handle = new TimerHandle(++_currentTimerHandleId);


            var timerInfo = new TimerInfo() {
                Handle = handle,
                Del = del,
                Delay = delay,
                Repeat = repeat,
                ExactDelay = exactDelay,
                NextTrigger = _currentSeconds + (firstDelay < 0 ? delay : firstDelay),
                Args = args
            };

            _timerList.Add(timerInfo);


            return handle;
        }

        /// <summary>
        /// A null or unknown handle matches no timer and removes nothing.
        /// </summary>
        public void RemoveTimer(TimerHandle timerHandle) {
            _timerList.RemoveAll(timer => timer.Handle.Equals(timerHandle));
        }

        public void Update(float seconds) {
            if (!_bIsRunning) {
                return;
            }

            // The clock lives only inside this service and advances only by the amounts passed to
            // Update.
            _currentSeconds += seconds;


            _timerUpdateList.Clear();
            _timerUpdateList.AddRange(_timerList);
            foreach (var timer in _timerUpdateList) {
                bool bShouldRemove = ExecuteTimer(timer);
                if (bShouldRemove) {
                    _timerList.Remove(timer);
                }
            }
            _timerUpdateList.Clear();

        }

        /// <returns>true if timer should be deleted</returns>
        private bool ExecuteTimer(TimerInfo timer) {
            var time = _currentSeconds;
            if (timer.NextTrigger > time) {
                return false;
            }

            // A one-shot timer is removed before its callback runs, so a RemoveTimer call from
            // inside that callback finds nothing and the timer fires once.
            bool bRemove = !timer.Repeat;
            if (bRemove) {
                _timerList.Remove(timer);
            }

            // DynamicInvoke wraps any exception from the callback in TargetInvocationException.
            // The exception leaves Update, and the remaining timers in the snapshot wait for the
            // next Update.
            timer.Del.DynamicInvoke(timer.Args);
            if (!bRemove) {
                // With ExactDelay the next trigger counts from the scheduled time, otherwise from
                // now. For example, a timer scheduled at 12 with delay 2 that fires at clock 12.5
                // moves to 14 or to 14.5. An exact timer that falls behind fires at most once per
                // Update.
                timer.NextTrigger = (timer.ExactDelay ? timer.NextTrigger : time) + timer.Delay;
            }
            return bRemove;
        }
    }
}
