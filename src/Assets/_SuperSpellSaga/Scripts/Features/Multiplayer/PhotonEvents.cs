/*
 * Holds one shared PhotonEvent instance, StartMatchEvent, constructed with 0x12.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class PhotonEvents
    {
        public static readonly PhotonEvent StartMatchEvent = new PhotonEvent(0x12);
    }
}
