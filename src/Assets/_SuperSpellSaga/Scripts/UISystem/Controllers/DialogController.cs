/*
 * Manages dialogs as one foreground dialog over a stack of background dialogs, driven by global
 * open and close signals or by direct calls. Dialog instances are resolved by concrete type from a
 * cache, which is filled from scene children, from optional preloading, or by instantiating a
 * prefab found first in the scene provider and then in the common provider; instances are kept and
 * reused and are never destroyed here. Opening a dialog pushes the current foreground dialog onto
 * the stack, and closing the foreground dialog pops the top of the stack back to the front. A
 * fullscreen dialog hides the dialogs beneath it once its renderer reports it opened, and closing
 * it shows them again.
 */
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Assets.Prefabed.Runtime;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Controllers
{
    public class DialogController : MonoBehaviour, IService
    {
        #region Constants

        static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(DialogController));

        #endregion
        #region Serialized Fields

        [SerializeField]
        DialogProviderDefinition commonDialogProvider;
        [SerializeField]
        DialogProviderDefinition sceneDialogProvider;
        [SerializeField]
        bool preloadSceneDialogs;

        #endregion


        #region Private Variables

        /// <summary>
        /// Holds one instance per concrete dialog type. Dictionary.Add throws if a second instance
        /// of the same type is cached, and entries stay cached after their dialog closes.
        /// </summary>
        Dictionary<Type, ADialog> cachedDialogs;

        /// <summary>
        /// The foreground dialog, or null when none is open. It is never also held in dialogStack,
        /// and the last stack entry is the dialog directly beneath it.
        /// </summary>
        ADialog activeDialog;
        // Stack for dialogs in the background
        List<ADialog> dialogStack;

        #endregion
        #region Lifecycle
        void Start()
        {
            // The collections are created here rather than at declaration, so every API call needs
            // Start to have run first.
            dialogStack = new List<ADialog>();

            GlobalContext.GetSignal<OpenDialogSignal>().AddListener(OpenDialog);
            GlobalContext.GetSignal<CloseDialogSignal>().AddListener(CloseDialog);
            GlobalContext.GetSignal<CloseCurrentDialogSignal>().AddListener(CloseCurrentDialog);
            GlobalContext.GetSignal<CloseAllDialogsSignal>().AddListener(CloseAllDialogs);

            cachedDialogs = new Dictionary<Type, ADialog>();
            // Scene children are cached before preloading because preloaded instances become
            // children of this transform. If the order were reversed, GetComponentsInChildren
            // would find them again and add them twice, which throws.
            CacheSceneDialogs();

            GlobalContext.GetSignal<BeforeChangingSceneSignal>().AddListener(OnChangingScene);

            // Preloaded instances are initialized like scene children and instantiated dialogs.
            if (preloadSceneDialogs)
            {
                PreloadSceneDialogs();
            }
        }

        void OnDestroy()
        {
            // Removes the same handlers that Start added, so the global signals stop calling into
            // a destroyed controller.
            GlobalContext.GetSignal<OpenDialogSignal>().RemoveListener(OpenDialog);
            GlobalContext.GetSignal<CloseDialogSignal>().RemoveListener(CloseDialog);
            GlobalContext.GetSignal<CloseCurrentDialogSignal>().RemoveListener(CloseCurrentDialog);
            GlobalContext.GetSignal<CloseAllDialogsSignal>().RemoveListener(CloseAllDialogs);
            GlobalContext.GetSignal<BeforeChangingSceneSignal>().RemoveListener(OnChangingScene);
        }

        #endregion
        #region API

        public ADialog GetForegroundDialog()
        {
            return activeDialog;
        }

        /// <summary>
        /// Fills the caller's list with the background dialogs, bottom first. The foreground dialog
        /// is not included.
        /// </summary>
        public void GetDialogStack(List<ADialog> container)
        {
            container.Clear();
            container.AddRange(dialogStack);
        }


        /// <summary>
        /// Takes the same path as an OpenDialogSignal, so opening a type that is already open only
        /// logs a warning.
        /// </summary>
        public void OpenDialog<T>(IDialogContext context = null) where T : ADialog
        {
            OpenDialog(new OpenDialogVO(typeof(T)) { Context = context });
        }

        public void CloseDialog<T>() where T : ADialog
        {
            CloseDialog(typeof(T));
        }


        public bool IsDialogOpen<T>() where T : ADialog
        {
            return IsDialogOpen(typeof(T));
        }

        /// <summary>
        /// Matches the exact runtime type against the foreground dialog and then against the stack.
        /// A subclass of dialogType does not count as a match.
        /// </summary>
        public bool IsDialogOpen(Type dialogType)
        {
            if (activeDialog != null && activeDialog.GetType() == dialogType)
            {
                return true;
            }

            foreach (var dialog in dialogStack)
            {
                if (dialog.GetType() == dialogType)
                {
                    return true;
                }
            }

            return false;
        }


        public T GetDialog<T>(bool forceInstantiating) where T : ADialog
        {
            return GetDialog(typeof(T), forceInstantiating) as T;
        }

        /// <summary>
        /// Without forceInstantiating, only an already cached instance is returned, otherwise null.
        /// With it, a missing dialog is created and cached but not opened, so a returned instance
        /// does not mean the dialog is open.
        /// </summary>
        public ADialog GetDialog(Type dialogType, bool forceInstantiating)
        {
            if (!cachedDialogs.TryGetValue(dialogType, out ADialog dialog) && forceInstantiating)
            {
                dialog = InstantiateDialog(dialogType);
            }

            return dialog;
        }


        /// <summary>
        /// Brings a dialog that is already in the stack to the front by closing every dialog above
        /// it. Example: with stack [A, B], C in front and dialogType A, the index is 0; C and B are
        /// closed, A becomes the foreground, and RemoveRange(0, 2) empties the stack. If the dialog
        /// is already in front, the method returns at once and optionalContext is not applied.
        /// </summary>
        public void CloseDialogsInFront(Type dialogType, bool openIfClosed, IDialogContext optionalContext = null)
        {
            if (activeDialog != null && activeDialog.GetType() == dialogType)
            {
                return;
            }

            int index = GetDialogIndexInStack(dialogType);
            // The dialog is neither stacked nor in front. With openIfClosed it is opened as a new
            // dialog; otherwise nothing changes.
            if (index < 0)
            {
                if (openIfClosed)
                {
                    // simply open the dialog and return
                    OpenDialog(new OpenDialogVO(dialogType) { Context = optionalContext });
                }
                return;
            }

            // close the current foreground dialog
            if (activeDialog != null)
            {
                // The private overload only closes and signals and does not pop the stack;
                // RemoveRange below removes all of these dialogs from the stack at once.
                CloseDialog(activeDialog);
            }

            // close all in-between dialogs
            for (int i = index + 1; i < dialogStack.Count; i++)
            {
                CloseDialog(dialogStack[i]);
            }

            // set active dialog
            activeDialog = dialogStack[index];

            // replace dialog context
            if (optionalContext != null)
            {
                activeDialog.SetContext(optionalContext);
            }

            activeDialog.BecomeVisible();
            activeDialog.BecomeForeground();

            if (!activeDialog.IsFullscreen)
            {
                // initial dialog is NOT fullscreen -> make visible until we find a fullscreen one in the stack
                for (int i = index - 1; i >= 0; i--)
                {
                    var background = dialogStack[i];
                    background.BecomeVisible();
                    if (background.IsFullscreen)
                    {
                        break;
                    }
                }
            }

            // remove all dialogs from stack INCLUDING 'dialogType', as it is now the foreground
            dialogStack.RemoveRange(index, dialogStack.Count - index);
        }

        /// <summary>
        /// Returns the first match from the bottom of the stack, or -1 when the type is not
        /// stacked.
        /// </summary>
        int GetDialogIndexInStack(Type dialogType)
        {
            return dialogStack.FindIndex(dialog => dialog.GetType() == dialogType);
        }

        #endregion
        #region Privates

        /// <summary>
        /// Instantiates every scene provider prefab up front and caches each one by its runtime
        /// type. sceneDialogProvider must be assigned whenever preloadSceneDialogs is set, and the
        /// root's layer is copied from the controller.
        /// </summary>
        void PreloadSceneDialogs()
        {
            foreach (var dialog in sceneDialogProvider.GetDialogs())
            {
                var instance = Instantiate(dialog, transform, false);
                instance.Initialize(this);
                instance.gameObject.layer = this.gameObject.layer;
                cachedDialogs.Add(instance.GetType(), instance);
            }
        }

        void CacheSceneDialogs()
        {
            // Passing true includes inactive children, which are then activated before Initialize
            // runs.
            var sceneDialogs = GetComponentsInChildren<ADialog>(true);
            foreach (var dialog in sceneDialogs)
            {
                dialog.gameObject.SetActive(true);
                dialog.Initialize(this);
                cachedDialogs.Add(dialog.GetType(), dialog);
            }
        }

        // Method for opening a NEW dialog (e.g from quits)
        void OpenDialog(OpenDialogVO vo)
        {
            // Refuses a second instance of a type that is already open, whether it is in front or
            // stacked, and leaves that dialog's context unchanged.
            if (IsDialogOpen(vo.DialogType))
            {
                LOGGER.LogWarning("Dialog '{0}' is already open! Consider to bring it in front instead!",
                    vo.DialogType);
                return;
            }

            var instance = InstantiateDialog(vo.DialogType);
            if (instance != null)
            {
                if (activeDialog != null)
                {
                    // push old one on stack
                    dialogStack.Add(activeDialog);
                    // change old dialog to background
                    activeDialog.BecomeBackground();
                }

                // The handler is subscribed before Open, so OnFullScreenDialogBecameVisible still
                // runs and hides the dialogs beneath even if the renderer reports opened during
                // Open.
                if (instance.IsFullscreen)
                {
                    instance.Renderer.OnOpened.AddListener(OnFullScreenDialogBecameVisible);
                }

                // open and set new active dialog
                activeDialog = instance;
                instance.SetContext(vo.Context);
                instance.Open();
                instance.BecomeForeground();

                // Listeners receive the requested type, which is also the cache key.
                GlobalContext.GetSignal<DialogOpenedSignal>().Dispatch(vo.DialogType);
                LOGGER.LogInfo("Opened dialog '{0}'", instance.GetType().Name);
            }
            else
            {
                // Neither provider has a prefab for this type, so the foreground and the stack are
                // left unchanged.
                Debug.LogWarning(string.Format("[DialogController] Could not open dialog '{0}'!", vo.DialogType.Name));
            }
        }

        // Method for closing the currently active dialog (e.g. pressing back)
        void CloseCurrentDialog()
        {
            if (activeDialog != null)
            {
                // Captured before activeDialog is replaced, so the closed signal names the dialog
                // that was actually closed.
                var dialogType = activeDialog.GetType();

                // Removes the handler in case this dialog closes before its renderer has reported
                // opened.
                activeDialog.Renderer.OnOpened.RemoveListener(OnFullScreenDialogBecameVisible);

                // Shows background dialogs from the top down and stops after the first fullscreen
                // one, since everything below it stays covered. Example: stack [F1, D2] under a
                // fullscreen F3 shows D2 and then F1, and D2 becomes the new foreground.
                if (activeDialog.IsFullscreen)
                {
                    for (int i = dialogStack.Count - 1; i >= 0; i--)
                    {
                        var rear = dialogStack[i];
                        rear.BecomeVisible();
                        if (rear.IsFullscreen)
                        {
                            break;
                        }
                    }
                }

                activeDialog.Close();

                if (dialogStack.Count > 0)
                {
                    activeDialog = dialogStack[dialogStack.Count - 1];
                    dialogStack.RemoveAt(dialogStack.Count - 1);
                    activeDialog.BecomeForeground();
                }
                else
                {
                    activeDialog = null;
                }

                GlobalContext.GetSignal<DialogClosedSignal>().Dispatch(dialogType);
                LOGGER.LogInfo("Closed active dialog '{0}'", dialogType.Name);
            }
        }

        /// <summary>
        /// A foreground type goes through CloseCurrentDialog so the next stacked dialog is
        /// promoted. A stacked type is removed and closed without changing the visibility of other
        /// dialogs, and an unknown type is ignored.
        /// </summary>
        public void CloseDialog(Type dialogType)
        {
            if (activeDialog != null && activeDialog.GetType() == dialogType)
            {
                CloseCurrentDialog();
            }
            else
            {
                // search in stack
                for (int i = 0; i < dialogStack.Count; i++)
                {
                    var dialog = dialogStack[i];
                    if (dialog.GetType() == dialogType)
                    {
                        dialogStack.RemoveAt(i);
                        CloseDialog(dialog);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Also available from the Inspector context menu. Closes the foreground dialog and then
        /// the stacked ones bottom first, each firing DialogClosedSignal; no dialog is promoted or
        /// made visible, and the instances stay cached.
        /// </summary>
        [ContextMenu("Close all dialogs")]
        public void CloseAllDialogs()
        {
            if (activeDialog != null)
            {
                var currentDialog = activeDialog;
                activeDialog = null;

                CloseDialog(currentDialog);
            }

            foreach (var dialog in dialogStack)
            {
                CloseDialog(dialog);
            }

            dialogStack.Clear();
        }

        /// <summary>
        /// Only closes, signals and logs; callers must keep activeDialog and dialogStack consistent
        /// themselves.
        /// </summary>
        private void CloseDialog(ADialog dialog)
        {
            dialog.Close();
            GlobalContext.GetSignal<DialogClosedSignal>().Dispatch(dialog.GetType());
            LOGGER.LogInfo("Closed dialog '{0}'", dialog.GetType().Name);
        }

        /// <summary>
        /// Returns the cached instance if there is one. Otherwise it searches the scene provider
        /// first, so a scene prefab overrides a common prefab of the same type, and then
        /// commonDialogProvider, which must be assigned. Returns null when neither provider has the
        /// type.
        /// </summary>
        ADialog InstantiateDialog(Type dialogType)
        {
            ADialog dialog = null;
            if (!cachedDialogs.TryGetValue(dialogType, out dialog))
            {
                // first search in scene dialogs
                ADialog dialogPrefab = null;
                if (sceneDialogProvider != null)
                {
                    dialogPrefab = sceneDialogProvider.GetDialog(dialogType);
                }

                // us the common one if havent found a dialog in scene provider
                if (dialogPrefab == null)
                {
                    dialogPrefab = commonDialogProvider.GetDialog(dialogType);
                }

                if (dialogPrefab != null)
                {
                    dialog = PrefabInstantiator.Instantiate(dialogPrefab, transform, false);
                    dialog.Initialize(this);
                    // Only the root object's layer is set; children keep the layers from the
                    // prefab.
                    dialog.gameObject.layer = this.gameObject.layer;

                    cachedDialogs.Add(dialogType, dialog);
                }
            }

            return dialog;
        }

        #endregion

        /// <summary>
        /// Walks down from the foreground to the top-most fullscreen dialog, unsubscribes it so
        /// this handler runs once for its open, and hides the dialogs beneath it down to and
        /// including the next fullscreen one. Example: with stack [F1, D2, F3] and D4 opened on top
        /// of F3, the walk stops at F3 with below 1; D2 and F1 are hidden, and D4 stays visible.
        /// </summary>
        void OnFullScreenDialogBecameVisible()
        {
            // The opened dialog is the top-most fullscreen one; another dialog may have been
            // opened on top of it in the meantime.
            var opened = activeDialog;
            int below = dialogStack.Count - 1;
            while (!opened.IsFullscreen && below >= 0)
            {
                opened = dialogStack[below];
                below--;
            }

            opened.Renderer.OnOpened.RemoveListener(OnFullScreenDialogBecameVisible);

            for (int i = below; i >= 0; i--)
            {
                var rear = dialogStack[i];
                rear.BecomeInvisible();

                if (rear.IsFullscreen)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on BeforeChangingSceneSignal so no dialog stays open into the next scene; the
        /// cached instances are not destroyed.
        /// </summary>
        void OnChangingScene()
        {
            CloseAllDialogs();
        }
    }
}
