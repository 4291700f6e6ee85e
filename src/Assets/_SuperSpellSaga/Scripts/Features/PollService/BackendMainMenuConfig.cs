/*
 * A config entry whose Bind adds nothing to the binder: no models, services or signals.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.PollService {
    public class BackendMainMenuConfig : IConfigEntry {
        public void Bind(IBinder binder) {
        }
    }
}
