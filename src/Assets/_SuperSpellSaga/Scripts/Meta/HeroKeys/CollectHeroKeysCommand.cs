/*
 * Collects hero keys through the backend. On success the returned user data is copied into the
 * local profile, then PlayerProfileUpdatedSignal and the payload-free HeroKeysCollectedSignal are
 * dispatched in that order. On failure BackendRequestFailedSignal is dispatched with the request
 * type.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.HeroKeys
{
	public class CollectHeroKeysCommand : ICommand
	{
		public void Execute()
		{
			CollectHeroKeysBackendRequest.SendRequest(true)
										 .Then(backendUser =>
										       {
											       var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
											       NetworkParser.UpdateUserProfile(playerProfile, backendUser);
											       // The profile signal goes out before
											       // HeroKeysCollectedSignal, so listeners of the
											       // latter find the profile already updated.
											       GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);
											       GlobalContext.GetSignal<HeroKeysCollectedSignal>().Dispatch();
										       })
										 .Catch(ex =>
										        {
											        GlobalContext.GetSignal<BackendRequestFailedSignal>()
											              .Dispatch<CollectHeroKeysBackendRequest>(ex);
										        });
		}
	}
}
