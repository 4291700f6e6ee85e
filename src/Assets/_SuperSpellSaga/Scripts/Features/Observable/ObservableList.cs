/*
 * Wraps a List<T> and raises one signal when an element is added through Add and another when one
 * is removed through Remove. Changes made directly on Value, or replacing Value itself, raise
 * neither signal.
 */
using System;
using System.Collections.Generic;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Observable
{
    public class ObservableList<T>
    {
        private readonly Signal<T> listenersOnAdd = new Signal<T>();
        private readonly Signal<T> listenersOnRemove = new Signal<T>();

        public ObservableList()
        {
            Value = new List<T>();
        }

        public List<T> Value { get; set; }

        public void Add(T element)
        {
            Value.Add(element);
            // The add listeners run after the element is already in the list.
            listenersOnAdd.Dispatch(element);
        }

        public bool Remove(T element)
        {
            // The remove listeners run while the element is still in Value, before the list
            // removal happens.
            listenersOnRemove.Dispatch(element);
            return Value.Remove(element);
        }

        public void SubscribeOnAdd(Action<T> listener)
        {
            listenersOnAdd.AddListener(listener);
        }

        public void UnsubscribeOnAdd(Action<T> listener)
        {
            listenersOnAdd.RemoveListener(listener);
        }

        public void SubscribeOnRemove(Action<T> listener)
        {
            listenersOnRemove.AddListener(listener);
        }

        public void UnsubscribeOnRemove(Action<T> listener)
        {
            listenersOnRemove.RemoveListener(listener);
        }
    }
}
