/*
 * Loads assets from Unity Resources folders by path. It returns null and logs a warning when the
 * path is empty or nothing is found.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.AssetLoading {
    using GameUtilities.Communication.Services.api;
    using GameUtilities.Communication.Registries.impl;
    using Galbezo.Scripts.Logger;
    using UnityEngine;

    public class AssetLoadingService : IService {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AssetLoadingService));

        public T LoadAsset<T>(string assetPath) where T : Object {
            if (string.IsNullOrEmpty(assetPath)) {
                LOGGER.LogWarning("Asset path is null or empty!");
                return null;
            }

            // The path is relative to a Resources folder and has no file extension. T also filters
            // by type, so an asset of another type yields null.
            var asset = Resources.Load<T>(assetPath);
            if (asset == null) {
                LOGGER.LogWarning("Could not load asset at path '{0}'!", assetPath);
            }
            return asset;
        }
    }
}
