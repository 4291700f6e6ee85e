/*
 * Holds scene-loading state. LoadingProgess reads the stored async operation's progress, or 0 when
 * no operation is stored.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement {
    public class SceneModel : ISceneModel {
        public ObscuredBool IsLoadingScene { get; set; }
        public ObscuredFloat LoadingProgess => LoadingOperation != null ? LoadingOperation.progress : 0.0f;
        public AsyncOperation LoadingOperation;
    }
}
