/*
 * Wires scene loading. One SceneModel is bound as ISceneModel and passed to the LoadSceneCommand
 * bound to LoadSceneSignal, so the command updates the same instance that is registered as the
 * model.
 */
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Commands;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement {
    public class SceneManagementConfig : IConfigEntry {
        public void Bind(IBinder binder) {
            SceneModel model = new SceneModel();
            binder.BindModel<ISceneModel>(model);

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<LoadSceneSignal>(), new LoadSceneCommand(model));
        }
    }
}
