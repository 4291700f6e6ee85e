/*
 * Chooses the configs for a PvP match: PvPMatchCoreConfig always, and the Photon callback and
 * handshake configs only when the configured game mode is online. Because this is an iterator, the
 * mode is read from IMatchConfigurationModel only when enumeration passes the first config, so
 * that model must be set up by then.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Config;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public class PvPMatchContextComponent : GameContextComponent
    {
        public PvPMatchContextComponent()
        {
        }

        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new PvPMatchCoreConfig();
            if (GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.ConnectionMode == EConnectionModes.Online)
            {
                yield return new PhotonCallbacksConfig();
                yield return new PvPMatchPhotonConfig();
            }
        }
    }
}
