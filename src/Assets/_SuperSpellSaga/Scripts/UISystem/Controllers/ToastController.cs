/*
 * Shows toast messages that arrive through the global ShowToastSignal, each on a pooled
 * ToastWidget driven by its own coroutine. A toast's id is the hash of its MessageLocaKey, so a
 * new request with the same key first stops the running toast and returns its widget. When a
 * widget's Show routine finishes, the toast leaves the running list and its widget goes back to
 * the pool; disabling the component returns every running widget and stops all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Toasts.Widgets;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Controllers
{
    public class ToastController : MonoBehaviour
    {
        [SerializeField] private ToastWidget prefab;
        [SerializeField] private Transform widgetContainer;

        private ComponentPool<ToastWidget> widgetPool;
        private List<RunningToast> runningToasts;

        private void Awake()
        {
            runningToasts = new List<RunningToast>();
            widgetPool = new ComponentPool<ToastWidget>(widgetContainer, prefab, 3);
            widgetPool.FillPool();
        }

        private void OnEnable()
        {
            GlobalContext.GetSignal<ShowToastSignal>().AddListener(ShowToast);
        }

        private void OnDisable()
        {
            GlobalContext.GetSignal<ShowToastSignal>().RemoveListener(ShowToast);

            // Widgets go back to the pool here; StopAllCoroutines below keeps their PerformToast
            // routines from pooling the same widgets again later.
            foreach (var toast in runningToasts)
            {
                widgetPool.Pool(toast.Widget);
            }

            runningToasts.Clear();
            StopAllCoroutines();
        }

        public void ShowToast(ToastVO toastData)
        {
            // A toast is identified by this key, so a toast without one is dropped.
            if (string.IsNullOrEmpty(toastData.MessageLocaKey))
            {
                return;
            }

            var toastId = toastData.MessageLocaKey.GetHashCode();
            var existingIndex = runningToasts.FindIndex(runningToast => runningToast.Id == toastId);
            if (existingIndex >= 0)
            {
                var existing = runningToasts[existingIndex];
                // The old entry is removed before the new one is added, so the list holds at most
                // one toast per id.
                runningToasts.RemoveAt(existingIndex);
                StopCoroutine(existing.Coroutine);
                widgetPool.Pool(existing.Widget);
            }

            var newRunningToast = new RunningToast(toastId, toastData);
            runningToasts.Add(newRunningToast);
            newRunningToast.Widget = widgetPool.Get();
            newRunningToast.Widget.SetToast(toastData);
            // The widget is assigned before the coroutine starts because PerformToast uses it on
            // its first step.
            newRunningToast.Coroutine = StartCoroutine(PerformToast(newRunningToast));
        }

        private IEnumerator PerformToast(RunningToast toast)
        {
            // Waits on whatever Show yields, so the widget stays in use for the toast's whole
            // display time.
            yield return toast.Widget.Show();
            runningToasts.Remove(toast);
            widgetPool.Pool(toast.Widget);
        }

        /// <summary>
        /// Pairs a toast's id with its widget and coroutine, so a replacement can stop the
        /// coroutine and pool the widget together.
        /// </summary>
        private class RunningToast
        {
            public readonly int Id;
            public readonly ToastVO Toast;
            public ToastWidget Widget;
            public Coroutine Coroutine;

            public RunningToast(int id, ToastVO toast)
            {
                Id = id;
                Toast = toast;
            }
        }
    }
}
