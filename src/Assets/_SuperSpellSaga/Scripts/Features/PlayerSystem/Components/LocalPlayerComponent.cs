/*
 * Supplies the local player, taken from the globally registered PlayerService, to the views under
 * this object; the service must be registered before this component's Start runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Components
{
    public class LocalPlayerComponent : APlayerComponent
    {
        protected override SuperSpellPlayer GetPlayer()
        {
            var _playerService = GlobalContext.GetService<PlayerService>();
            return _playerService.GetLocalPlayer();
        }
    }
}
