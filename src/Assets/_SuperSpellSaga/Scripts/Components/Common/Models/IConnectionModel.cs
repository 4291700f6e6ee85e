using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Models
{
    /// <summary>
    /// The state of the connection to the multiplayer service.
    /// </summary>
    public interface IConnectionModel : IModel
    {
        bool IsConnecting { get; }

        bool IsConnected { get; }

        bool InLobby { get; }

        bool InRoom { get; }

        global::Assets._SuperSpellSaga.Scripts.Features.Multiplayer.EConnectionState ConnectionState { get; set; }
    }
}
