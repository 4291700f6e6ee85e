/*
 * Dialog shown during scene loading that reports when it has opened and can animate a percentage
 * bar. Its context supplies the opened callback, whether the bar container is visible (Async) and
 * whether OnOpen starts UpdateProgress (ShouldUpdate). UpdateProgress folds model loading progress
 * into a target that SetLoadingProgress can also raise. Each frame it eases a displayed value
 * toward that target, until the dialog closes or the value reaches 100, and OnClose stops it.
 */
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.UI.impl;
using System.Collections;
using UnityEngine.Scripting;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading
{
    public class SceneLoadingDialog : ADialog
    {
        [SerializeField] private GameObject loadingBarContainer;
        [SerializeField] private TextMeshProUGUI loadingProgressTxt;
        [SerializeField] private ProgressBar loadingProgressBar;

        private System.Action dialogOpenedCallback;
        /// <summary>
        /// A percentage from 0 to 100, shared by SetLoadingProgress and UpdateProgress; this class
        /// never resets it.
        /// </summary>
        private int targetProgress;

        protected override void InitializeView()
        {
            base.InitializeView();

            // DestroyView removes this listener, checking Renderer for null first.
            this.Renderer.OnOpened.AddListener(OnDialogOpened);

            if (this.loadingProgressBar != null)
            {
                this.loadingProgressBar.SetProgress(0);
            }

            if (this.loadingProgressTxt != null)
            {
                this.loadingProgressTxt.text = "0%";
            }
        }

        protected override void DestroyView()
        {
            base.DestroyView();

            if (this.Renderer != null)
            {
                this.Renderer.OnOpened.RemoveListener(OnDialogOpened);
            }
        }

        protected override void OnContextChanged()
        {
            base.OnContextChanged();
            var context = GetContext<SceneLoadingDialogContext>();
            if (context != null)
            {
                this.dialogOpenedCallback = context.DialogVisibleCallback;
                if (this.loadingBarContainer != null)
                {
                    this.loadingBarContainer.SetActive(context.Async);
                    this.dialogOpenedCallback = context.DialogVisibleCallback;
                }
            }
            else
            {
                // Without a context the callback is dropped and the bar is hidden, so a previous
                // context's callback cannot fire.
                this.dialogOpenedCallback = null;
                if (this.loadingBarContainer != null)
                {
                    this.loadingBarContainer.SetActive(false);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Stops UpdateProgress along with any other coroutine running on this component.
            StopAllCoroutines();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            var context = GetContext<SceneLoadingDialogContext>();
            if (context != null && context.ShouldUpdate)
            {
                StartCoroutine(UpdateProgress());
            }
        }

        public void SetLoadingProgress(int progress)
        {
            // Only raises the target: calling with 40 after 60 keeps 60.
            this.targetProgress = Mathf.Max(progress, this.targetProgress);
        }

        private void OnDialogOpened()
        {
            this.dialogOpenedCallback.TryInvoke();
        }

        private IEnumerator UpdateProgress()
        {
            ISceneModel model = GlobalContext.GetModel<ISceneModel>();
            int currentProgress = 0;
            int sceneLoadingProgress = 0;

            while (this.IsOpen)
            {
                // LoadingProgess is read as 0 to 1 and truncated to whole percent, so 0.456 gives
                // 45.
                int modelLoadingProgress = (int)(model.LoadingProgess * 100f);
                // Only the increase since the last frame is added, so both sources add up. For
                // example, a target of 20 from SetLoadingProgress plus model progress rising from
                // 0 to 30 gives 50.
                if (modelLoadingProgress > sceneLoadingProgress)
                {
                    this.targetProgress += (modelLoadingProgress - sceneLoadingProgress);
                    sceneLoadingProgress = modelLoadingProgress;
                }

                if (currentProgress < this.targetProgress)
                {
                    int diff = this.targetProgress - currentProgress;
                    // When the gap exceeds 10 the value moves a tenth of it, otherwise one point
                    // per frame. A gap of 55 adds 5 and a gap of 7 adds 1, so the bar slows as it
                    // nears the target.
                    if (diff > 10)
                    {
                        currentProgress += (diff / 10); 
                    }
                    else
                    {
                        currentProgress++;
                    }

                    // The coroutine ends as soon as 100 is reached, before the label and bar are
                    // written for that value.
                    if (currentProgress >= 100)
                    {
                        yield break;
                    }

                    this.loadingProgressTxt.text = currentProgress + "%";

                    var progress = ((float)currentProgress) / 100f;
                    this.loadingProgressBar.SetProgress(progress);
                }
                
                // Waits one frame before the next pass.
                yield return null;
            }
        }
    }
}
