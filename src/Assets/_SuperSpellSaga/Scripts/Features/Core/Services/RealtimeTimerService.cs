/*
 * Calls registered listeners each time TimerService fires its repeating timer, passing the real
 * seconds since the previous call as measured with realtimeSinceStartup. TimerService must already
 * be available in GlobalContext when this service is constructed. Dispose removes the timer the
 * first time; later calls do nothing.
 */
using System;
using System.Collections.Generic;
using GameUtilities.Communication.Services.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Services
{/// <summary>
 /// Callback every second even if the Time.Scale is 0
 /// </summary>
    public class RealtimeTimerService : IService, IDisposable
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(RealtimeTimerService));

        private float passedTime;
        private List<Action<float>> listeners;
        private TimerHandle timerHandle;

        public RealtimeTimerService ()
        {
            passedTime = UnityEngine.Time.realtimeSinceStartup;
            listeners = new List<Action<float>>();
            timerHandle = GlobalContext.GetService<TimerService>().AddTimer(Update, 1, true);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose ()
        {
            if(timerHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(timerHandle);
                timerHandle = null;
            }
        }

        public void AddListener (Action<float> listener)
        {
            
            // Adding the same delegate twice is refused with a warning, so each listener runs once
            // per tick.
            if(listeners.Contains ( listener ))
            {
                LOGGER.LogWarning ( "Trying to add listener twice! Please check!" );
                return;
            }
            listeners.Add ( listener );
        }

        public void RemoveListener (Action<float> listener)
        {
            listeners.Remove ( listener );
        }
            
        private void Update ()
        {
            // Listeners run from a copy, so a listener can add or remove listeners during its call
            // without breaking the loop.
            List<Action<float>> tempListeners = new List<Action<float>>( listeners.Count);
            tempListeners.AddRange ( listeners );

            // If the previous tick stamped 10.0 and the clock now reads 11.02, listeners get 1.02.
            float delta = UnityEngine.Time.realtimeSinceStartup - passedTime;
            foreach (var listener in tempListeners)
            {
                listener(delta);
            }

            // The stamp is taken after all listeners run, so their running time counts toward the
            // next delta.
            passedTime = UnityEngine.Time.realtimeSinceStartup;
        }
    }
}
