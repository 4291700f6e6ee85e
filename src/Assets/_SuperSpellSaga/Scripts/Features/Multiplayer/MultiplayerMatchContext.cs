/*
 * Defines a named game context whose default setup is only PvPMatchCoreConfig; unlike
 * PvPMatchContextComponent, it adds no Photon configs in any mode.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Configs.impl;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Config;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public class MultiplayerMatchContext : GameContext
    {
        public const string ContextName = "MultiplayerMatchContext";

        public MultiplayerMatchContext() : base(ContextName)
        {
        }

        protected override IEnumerable<IConfigEntry> GetDefaultConfigs()
        {
            yield return new PvPMatchCoreConfig();
        }
    }
}
