/*
 * Settings that SceneLoadingCurtain reads: the scene to load, a delay before the outro that
 * applies only when positive, and a callback run after the outro.
 */
using System;
using static Assets._SuperSpellSaga.Scripts.Constants.Scenes;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading
{
    public class CurtainSceneLoadConfig
    {
        public SceneEntry Scene;
        public float ShowDelay;
        public System.Action Callback;

        public CurtainSceneLoadConfig (SceneEntry scene)
        {
            this.Scene = scene;
        }

    }
}
