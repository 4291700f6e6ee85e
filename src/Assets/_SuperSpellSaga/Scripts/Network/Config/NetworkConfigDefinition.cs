/*
 * Config asset that, when bound, registers the backend connection service and the handler for
 * failed backend requests.
 */
using System;

using GameUtilities.Communication.Registries.impl;

using Assets._SuperSpellSaga.Scripts.Network.Commands;
using Assets._SuperSpellSaga.Scripts.Network.Signals;

using Galbezo.Network.Connection;

using SuperSpellSaga.Network.ConnectionProvider;

using UnityUtilities.Communication;

using GameUtilities.Communication.Registries.api;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Network.Config {

    [CreateAssetMenu(menuName = "SuperSpellSaga/Config/Network Config Definition", fileName = "NetworkConfigDefinition", order = 1)]
    public class NetworkConfigDefinition : AConfigDefinition {

        [SerializeField]
        private AUnityConnectionProvider liveConnectionProvider;

        [SerializeField]
        private AUnityConnectionProvider stageConnectionProvider;

        public override void Bind(IBinder binder) {
            // RequestConnection runs on the live provider at bind time, and its result is bound
            // once as the IBackendConnetion service.
            binder.BindService<IBackendConnetion>(liveConnectionProvider.RequestConnection());
            // A single BackendRequestFailedCommand instance receives every (request type,
            // exception) dispatch of BackendRequestFailedSignal.
            binder.SignalBinder.BindCommand<Type, Exception>(GlobalContext.GetSignal<BackendRequestFailedSignal>(), new BackendRequestFailedCommand());
        }
    }
}
