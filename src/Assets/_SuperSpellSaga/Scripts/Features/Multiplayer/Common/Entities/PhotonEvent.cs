/*
 * Two concrete event wrappers. The plain one raises an event with no payload and reports only the
 * sender id through its signal. PhotonEvent<T> raises an event carrying a T and dispatches the
 * payload, cast back to T, together with the sender id. Both send with RaiseEventOptions.Default
 * and return RaiseEvent's boolean result.
 */
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities
{
    public class PhotonEvent : APhotonEvent
    {
        private readonly Signal<int> eventSignal;
        public ISignal<int> EventSignal => eventSignal;

        
        
        public PhotonEvent(byte eventKey) : base(eventKey)
        {
            eventSignal = new Signal<int>();
        }
        
        public bool Send(bool sendReliable)
        {
            return PhotonNetwork.RaiseEvent(EventKey, null, sendReliable, RaiseEventOptions.Default);
        }
        
        protected override void Receive(object data, int senderId)
        {
            // Listeners get only who sent the event, since the payload is always null.
            eventSignal.Dispatch(senderId);
        }
    }
    
    
    public class PhotonEvent<T> : APhotonEvent
    {
        public delegate void EventDelegate(T eventData, int senderId);

        private readonly Signal<T, int> eventSignal;
        public ISignal<T, int> EventSignal => eventSignal;
        
        public PhotonEvent(byte eventKey) : base(eventKey)
        {
            eventSignal = new Signal<T, int>();
        }
        
        public bool Dispatch(T data, bool sendReliable)
        {
            return PhotonNetwork.RaiseEvent(EventKey, data, sendReliable, RaiseEventOptions.Default);
        }

        protected override void Receive(object data, int senderId)
        {
            // The cast expects every sender on this key to send a T; any other payload type throws
            // InvalidCastException here.
            eventSignal.Dispatch((T) data, senderId);
        }
    }
}
