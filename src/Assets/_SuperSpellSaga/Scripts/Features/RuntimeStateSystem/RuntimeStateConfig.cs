/*
 * Bind creates a single new RuntimeStateModel and registers it with the binder as the
 * IRuntimeStateModel model.
 */
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem {
    public class RuntimeStateConfig : IConfigEntry {

        public void Bind(IBinder binder) {
            RuntimeStateModel runtimeStateModel = new RuntimeStateModel();
            binder.BindModel<IRuntimeStateModel>(runtimeStateModel);
        }
    }
}
