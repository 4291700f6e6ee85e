/*
 * An empty service type with no state or members of its own.
 */
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Services
{
    public class PhotonService : IService
    {
        public PhotonService()
        {
        }
    }
}
