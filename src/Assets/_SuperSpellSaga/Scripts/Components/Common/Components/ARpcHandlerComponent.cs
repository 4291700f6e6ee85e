/*
 * Base for MonoBehaviours that send Photon RPCs through a view with a fixed id supplied by the
 * subclass. Awake reuses any existing view with that id, or adds one to this object. RPC calls are
 * dropped silently unless the client is connected, ready and in a room.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Components
{
    public abstract class ARpcHandlerComponent : MonoBehaviour
    {
        protected abstract int PhotonViewId { get; }

        private PhotonView photonView;


        private void Awake()
        {
            photonView = PhotonView.Find(PhotonViewId);
            if (photonView == null)
            {
                photonView = gameObject.AddComponent<PhotonView>();
                photonView.viewID = PhotonViewId;
            }
        }

        protected void RPC(string methodName, PhotonTargets targets, params object[] parameters)
        {
            if (PhotonNetwork.connectedAndReady && PhotonNetwork.inRoom)
            {
                // photonView is assigned in Awake, so subclasses must not call RPC before Awake
                // has run.
                photonView.RPC(methodName, targets, parameters);
            }
        }
    }
}
