/*
 * Relays the GameObject's enable, disable and destroy callbacks as signals that carry no
 * arguments. Each Unity callback dispatches only its matching signal, and subscribers attach
 * through the read-only ISignal properties.
 */
using UnityEngine;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace UnityUtilities.Common
{
    public class GameObjectObserver : MonoBehaviour
    {
        private readonly Signal onDestroySignal = new Signal();
        private readonly Signal onEnableSignal = new Signal();
        private readonly Signal onDisableSignal = new Signal();
        public ISignal OnDestroySignal => onDestroySignal;
        public ISignal OnEnableSignal => onEnableSignal;
        public ISignal OnDisableSignal => onDisableSignal;

        private void OnEnable()
        {
            onEnableSignal.Dispatch();
        }

        private void OnDisable()
        {
            onDisableSignal.Dispatch();
        }

        /// <summary>
        /// When an active object is destroyed, Unity calls OnDisable before OnDestroy, so a
        /// subscriber to both signals sees the disable first.
        /// </summary>
        private void OnDestroy()
        {
            onDestroySignal.Dispatch();
        }
    }
}
