/*
 * Shows a free shop pack that has a cooldown. OnCollected hides the price, shows the collected
 * overlay, disables the button and starts a countdown. Each tick writes the timer text, and when
 * it reaches zero the timer stops and OnCollectable restores the pack. The timer and its single
 * subscription are created lazily on the first collection and reused afterwards.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Meta;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop
{
    public class TimedShopPackElement : ShopPackElement
    {
        public GameObject CollectedOverlayGameObject;
        public TextMeshProUGUI TimerText;
        private LocalizedTimer timerLoca;
        private CooldownTimer cooldownTimer;

        public void OnCollectable()
        {
            // Only one price label is toggled; the localized one wins when both are assigned.
            if(PriceLocaText != null)
            {
                PriceLocaText.gameObject.SetActive(true);
            }
            else if(PriceText != null)
            {
                PriceText.gameObject.SetActive(true);
            }
            CollectedOverlayGameObject.SetActive(false);
            Button.interactable = true;
        }

        public void OnCollected(int timeLeft)
        {
            if(PriceLocaText != null)
            {
                PriceLocaText.gameObject.SetActive(false);
            }
            else if(PriceText != null)
            {
                PriceText.gameObject.SetActive(false);
            }

            CollectedOverlayGameObject.SetActive(true);
            Button.interactable = false;

            // Reused across collections, so calling OnCollected again restarts the same timer
            // instead of adding a second one.
            if(cooldownTimer == null)
            {
                cooldownTimer = new CooldownTimer();
            }

            // The subscription is added only when the observable is first created, so UpdateTimer
            // is never registered twice.
            if(cooldownTimer.TimeLeft == null)
            {
                cooldownTimer.TimeLeft = new Observable.Observable<float>();
                cooldownTimer.TimeLeft.Subscribe(UpdateTimer);
            }

            cooldownTimer.Start(timeLeft);
        }

        /// <summary>
        /// Refreshes the text on every change; the first value at or below zero stops the timer and
        /// reopens the pack.
        /// </summary>
        private void UpdateTimer(float oldValue, float newValue)
        {
            TimerText.SetText(cooldownTimer.LocalizedTime);

            if(newValue <= 0)
            {
                cooldownTimer.Stop();
                OnCollectable();
            }
        }

        /// <summary>
        /// Detaches the callback and stops the countdown so it cannot touch UI objects after they
        /// are destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if(cooldownTimer != null)
            {
                cooldownTimer.TimeLeft.Unsubscribe(UpdateTimer);
                cooldownTimer.Stop();
            }
        }
    }
}
