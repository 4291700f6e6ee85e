/*
 * An asset that builds a fresh GameContext on each CreateContext call, named after the serialized
 * context name. The context is configured first with any entries a subclass yields from
 * GetConfigs, and then with the config assets listed in the inspector.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Galbezo.Scripts.Logger;
using GameUtilities.Extensions;
using GameUtilities.Communication.Registries.api;

namespace UnityUtilities.Communication {

    public class GameContextDefinition : ScriptableObject {

        [SerializeField] private string contextName = default;
        [SerializeField] private AConfigDefinition[] configs = default;
        public string ContextName => contextName;

        public GameContext CreateContext() {
            var gameContext = new GameContext(contextName);
             gameContext.Configure(GetConfigs());
            // A second Configure call on the same context, so entries supplied by code are passed
            // before the asset entries.
            gameContext.Configure(configs);
            return gameContext;
        }

        protected virtual IEnumerable<IConfigEntry> GetConfigs() {
            yield break;
        }
    }
}
