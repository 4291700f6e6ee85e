/*
 * A parameterless signal, dispatched by LoadSceneCommand once a scene has finished loading.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals {
    public class BeforeChangingSceneSignal : Signal { }
}
