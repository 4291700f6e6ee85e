/*
 * Parameters for SceneLoadingDialog: a callback run when its renderer reports it opened, whether
 * the loading bar container is shown, and whether progress animation starts on open.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using System;
using UnityEngine.Scripting;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading
{
    public class SceneLoadingDialogContext : IDialogContext
    {
        public Action DialogVisibleCallback;
        public bool Async;
        public bool ShouldUpdate;

        public SceneLoadingDialogContext(bool async, bool update, Action dialogVisibleCallback)
        {
            this.Async = async;
            this.ShouldUpdate = update;
            this.DialogVisibleCallback = dialogVisibleCallback;
        }
    }
}
