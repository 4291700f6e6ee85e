/*
 * Makes a character the active one: it is saved locally, reported to the backend and announced. A
 * null argument selects the first unlocked character. Nothing happens for a character that is
 * already active, and a warning is logged for one missing from the profile.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Native;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class SetLocalPlayerCharacterCommand : ICommand<Character>
    {
        private readonly GameState model;

        public SetLocalPlayerCharacterCommand(GameState model)
        {
            this.model = model;
        }

        public void Execute(Character character)
        {


            // Find returns null when every character is locked; that null then goes through the
            // checks below.
            if (character == null)
            {
                character = model.Profile.Characters.Find(cTemp => !cTemp.IsLocked());
            }
            
            // Returning early skips the local save, the backend request and the update signal when
            // nothing changes.
            if (character == model.Profile.ActiveCharacter)
            {
                return;
            }

            // Only characters present in the profile's Characters list can be activated.
            if (model.Profile.Characters.Contains(character))
            {
                model.Profile.SetActiveCharacter(character);
                GlobalContext.GetSignal<SaveLocalPlayerDataSignal>().Dispatch();
                // The backend call is not awaited. A failure is reported through
                // BackendRequestFailedSignal, and the local change and local save stay in place.
                SetSelectedHeroBackendRequest.SendRequest(character.Id)
                                             .Catch(exception =>
                                                    {
                                                        GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<CollectMapRewardBackendRequest>(exception);
                                                    })
                    ;


                // Dispatched right after the request is sent, without waiting for the backend's
                // answer.
                GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>()
                             .Dispatch();
                

                
            }
            else
            {
                Debug.LogWarning("[SetLocalPlayerCharacterCommand] Tried to set character that is not unlocked!");
            }
        }
    }
}
