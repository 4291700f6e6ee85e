/*
 * Registers a single AssetLoadingService instance with the given binder as a service.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.AssetLoading {
    using GameUtilities.Communication.Configs.api;
    using GameUtilities.Communication.Registries.api;
    using GameUtilities.Communication.Registries.impl;

    public class AssetLoadingConfig : IConfigEntry {
        public void Bind(IBinder binder) {
            binder.BindService<AssetLoadingService>(new AssetLoadingService());
        }
    }
}
