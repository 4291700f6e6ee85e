/*
 * Base for Photon custom events that share one byte code. The constructor subscribes to the static
 * PhotonNetwork.OnEventCall, and every incoming event whose code equals EventKey goes to the
 * subclass's Receive with its content and sender id. Until Dispose unsubscribes, the static event
 * keeps the instance alive and receiving.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities
{
    public abstract class APhotonEvent : IDisposable
    {
        public readonly byte EventKey;

        /// <summary>
        /// Should only be called by OnEventCalled
        /// </summary>
        /// <param name="data">e.g. Event data</param>
        /// <param name="senderId"></param>
        protected abstract void Receive(object data, int senderId);

        protected APhotonEvent(byte eventKey)
        {
            EventKey = eventKey;
            PhotonNetwork.OnEventCall += OnEventCalled;
        }

        public void Dispose()
        {
            PhotonNetwork.OnEventCall -= OnEventCalled;
        }

        private void OnEventCalled(byte eventcode, object content, int senderid)
        {
            if (eventcode == EventKey)
            {
                Receive(content, senderid);
            }
        }
    }
}
