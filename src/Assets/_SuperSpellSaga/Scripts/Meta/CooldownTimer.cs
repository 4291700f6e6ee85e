/*
 * Counts a cooldown down in real time by subscribing to RealtimeTimerService and subtracting each
 * reported time step from the observable TimeLeft. Each Start overload sets up TimeLeft and then
 * registers the listener at most once; Stop unregisters it. UpdateTimer does not clamp, so
 * TimeLeft keeps decreasing past zero until Stop is called.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta
{
    public class CooldownTimer
    {
        public bool IsRunning { get; private set; }

        public Observable<float> TimeLeft { get; set; }
        
        public string LocalizedTime 
        { 
            get
            {
                // The cast truncates to whole seconds: 12.7 seconds left is formatted as 12
                // seconds.
                localizedTimer.SetDuration(TimeSpan.FromSeconds((int)TimeLeft.Value));
                return localizedTimer.Localize();
            } 
        }


        readonly LocalizedTimer localizedTimer = new LocalizedTimer(new TimeSpan());


        public void Start(Observable<float> timeLeft)
        {
            // Adopts the caller's observable, so every later tick is written into that shared
            // instance and its observers see the countdown.
            TimeLeft = timeLeft;

            Start();
        }

        public void Start(float timeLeft)
        {
            // Reuses an existing observable when there is one, so anything already observing
            // TimeLeft keeps receiving the new value.
            if (null == TimeLeft)
            {
                TimeLeft = new Observable<float>();
            }

            TimeLeft.Value = timeLeft;

            Start();
        }

        public void Start()
        {
            // Without this guard a second Start would register UpdateTimer twice and subtract each
            // time step twice.
            if (!IsRunning)
            {
                IsRunning = true;

                GlobalContext.GetService<RealtimeTimerService>().AddListener(UpdateTimer);
            }
        }

        public void Stop()
        {
            if (IsRunning)
            {
                IsRunning = false;

                GlobalContext.GetService<RealtimeTimerService>().RemoveListener(UpdateTimer);
            }
        }


        void UpdateTimer(float timePassed)
        {
            TimeLeft.Value -= timePassed;
        }
    }
}
