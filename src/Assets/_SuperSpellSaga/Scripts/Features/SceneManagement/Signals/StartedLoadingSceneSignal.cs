/*
 * A signal carrying the name of the scene whose loading has just started.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals {
    public class StartedLoadingSceneSignal : Signal<string> { }
}
