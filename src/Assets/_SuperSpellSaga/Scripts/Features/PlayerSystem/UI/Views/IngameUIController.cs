/*
 * When the scene starts, hands the local player and their opponent from PlayerService to the two
 * character UI projectors.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class IngameUIController : MonoBehaviour {
        [SerializeField] private CharacterIngameUIProjector playerUI;
        [SerializeField] private CharacterIngameUIProjector opponentUI;

        private void Start() {
            var service = Registries.impl.GlobalContext.GetService<PlayerService>();

            // PlayerService must already hold both players by the time Start runs, or the
            // projectors receive whatever the service returns for a missing player.
            playerUI.SetPlayer(service.GetLocalPlayer());
            opponentUI.SetPlayer(service.GetOpponentOfLocalPlayer());
        }
    }
}
