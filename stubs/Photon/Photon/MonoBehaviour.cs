// Stand-in for the multiplayer service's Photon.MonoBehaviour: an engine MonoBehaviour that can reach
// the PhotonView on its GameObject.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>The PhotonView on this GameObject, or null when it has none.</summary>
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}
