/*
 * Drives one dialog's lifecycle on its own Canvas. Initialize, called by a DialogController,
 * caches the Canvas, CanvasGroup, GraphicRaycaster and DialogRenderer, hides everything and
 * initializes every child AWidget, inactive ones included. Open runs the OnOpen hook, makes the
 * dialog visible, puts it in the foreground and then opens the renderer. Close goes roughly in
 * reverse, and also clears the context and stops coroutines before closing the renderer. The open,
 * visible and foreground flags each guard their own transition, so repeated calls do nothing, and
 * subclasses customize behaviour through virtual hooks such as OnOpen, OnContextChanged and
 * InitializeView.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Helpers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using GlobalContext = GameUtilities.Communication.Registries.impl.GlobalContext;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(GraphicRaycaster))]
    public class ADialog : MonoBehaviour, IInteractionController
    {
        [SerializeField]
        private bool isFullscreen = true;
        
        /// <summary>
        /// Lifecycle guard: Initialize only runs from NotInitialized, and OnDestroy only tears down
        /// from Initialized.
        /// </summary>
        private EViewStates state;

        private IDialogContext context;

        private Canvas canvas;
        private CanvasGroup canvasGroup;
        private GraphicRaycaster raycaster;

        private bool interactable;

        public bool IsFullscreen
        {
            get
            {
                return isFullscreen;
            }
        }

        public bool IsOpen { get; private set; }

        public bool IsVisible { get; private set; }

        public bool IsForeground { get; private set; }

        public DialogRenderer Renderer { get; private set; }

        protected DialogController dialogController { get; private set; }

        public event Action<ADialog> OnOpenAction;
        
        private void Start()
        {
            // An initialized dialog that already holds a context gets OnContextChanged here, even
            // if SetContext already raised it once.
            if (state != EViewStates.NotInitialized && context != null)
            {
                OnContextChanged();
            }
        }

        protected virtual void OnDestroy()
        {
            if (state == EViewStates.Initialized)
            {
                // State becomes Destroyed first, so a second OnDestroy pass does nothing; Close
                // only acts if the dialog is still open, while DestroyView always runs here.
                state = EViewStates.Destroyed;

                Close();

                DestroyView();
            }
        }

        public void Initialize(DialogController controller)
        {
            if (state == EViewStates.NotInitialized)
            {
                state = EViewStates.Initialized;

                dialogController = controller;
                
                //Check for canvas and raycaster components
                canvas = this.RequireComponent<Canvas>();

                //Hide the canvas
                canvas.enabled = false;
                
                //Check components for canvas group
                canvasGroup = this.RequireComponent<CanvasGroup>();

                //Hide fully
                canvasGroup.alpha = 0;
                // With alpha 0 and raycasts off, the dialog neither shows nor takes input before
                // it is opened.
                canvasGroup.blocksRaycasts = false;

                //Check for raycaster
                raycaster = this.RequireComponent<GraphicRaycaster>();

                //Default raycaster to be interactable
                interactable = true;;
                
                //Update raycaster interaction
                UpdateRaycaster();

                //Check for renderer
                Renderer = this.RequireComponent<DialogRenderer>();

                //Set initial values
                IsForeground = false;
                IsVisible = false;
                IsOpen = false;

                //Initialize sub views
                var subViews = ListPool<AWidget>.Get();
                // Passing true includes inactive children. Nested widgets are reached both here
                // and by their parent AWidget, and AWidget's state guard turns the second
                // Initialize into a no-op.
                GetComponentsInChildren(true, subViews);
                foreach (AWidget subView in subViews)
                {
                    subView.Initialize();
                }
                ListPool<AWidget>.Pool(subViews);

                // InitializeView runs last, so subclass setup can rely on the cached components
                // and on child widgets already being initialized.
                InitializeView();
            }
        }

        public void Open()
        {
            if (!IsOpen)
            {
                IsOpen = true;

                // OnOpen runs before the dialog becomes visible, and the base version raises
                // OnOpenAction, so overrides must call base to keep those listeners notified.
                OnOpen();
                
                BecomeVisible();

                BecomeForeground();

                Renderer.Open();
            }
        }
        
        public void Close()
        {
            if (IsOpen)
            {
                IsOpen = false;

                // With the context cleared on close, GetContext returns null until SetContext is
                // called again.
                context = null;

                BecomeBackground();

                BecomeInvisible();

                OnClose();

                StopAllCoroutines();

                Renderer.Close();
            }
        }

        public void BecomeVisible()
        {
            if (!IsVisible)
            {
                //Activate canvas and canvas group
                canvas.enabled = true;
                canvasGroup.alpha = 1;
                canvasGroup.blocksRaycasts = true;

                IsVisible = true;

                OnBecomeVisible();

                //Notify interested sub views
                var listeners = ListPool<IDialogEventListener>.Get();
                // Listeners are collected anew on each call from active children only, because
                // this overload leaves out inactive components.
                GetComponentsInChildren(listeners);
                foreach (IDialogEventListener listener in listeners)
                {
                    listener.OnDialogBecomesVisible();
                }
                ListPool<IDialogEventListener>.Pool(listeners);
            }
        }

        public void BecomeInvisible()
        {
            if (IsVisible)
            {
                //Deactivate canvas and canvas group
                canvas.enabled = false;
                canvasGroup.alpha = 0;
                canvasGroup.blocksRaycasts = false;

                // After this refresh the raycaster stays enabled only while the dialog is both
                // foreground and interactable.
                UpdateRaycaster();

                IsVisible = false;

                OnBecomeInvisible();

                //Notify interested sub views
                var listeners = ListPool<IDialogEventListener>.Get();
                GetComponentsInChildren(listeners);
                foreach (IDialogEventListener listener in listeners)
                {
                    listener.OnDialogBecomesInvisible();
                }
                ListPool<IDialogEventListener>.Pool(listeners);
            }
        }

        public void BecomeForeground()
        {
            if (!IsForeground)
            {
                IsForeground = true;

                UpdateRaycaster();

                OnBecomeForeground();
            }
        }

        public void BecomeBackground()
        {
            if (IsForeground)
            {
                IsForeground = false;

                UpdateRaycaster();

                OnBecomeBackground();
            }
        }

        public virtual void RequestClose()
        {
            if (IsOpen)
            {
                // Closing is handed to the controller and keyed by this dialog's runtime type
                // rather than by this instance.
                dialogController.CloseDialog(GetType());
            }
        }

        public void SetContext(IDialogContext context)
        {
            // The context is stored even before initialization; in that case Start raises
            // OnContextChanged later.
            this.context = context;

            //View was initialized, but context is changed now...
            if (state == EViewStates.Initialized)
            {
                OnContextChanged();
            }
        }

        public void SetInteractable(bool isInteractable)
        {
            interactable = isInteractable;
            
            UpdateRaycaster();
        }

        public bool IsInteractable()
        {
            return interactable;
        }

        protected T GetContext<T>() where T : class, IDialogContext
        {
            // Yields null when no context is set or when the stored context is not a T.
            T context = this.context as T;
            return context;
        }

        protected T GetRuntimeState<T>() where T : class, IRuntimeState, new()
        {
            // Runtime state is read from the global IRuntimeStateModel, not from this dialog's
            // context.
            IRuntimeStateModel runtimeStateModel = GlobalContext.GetModel<IRuntimeStateModel>();
            return runtimeStateModel.GetRuntimeState<T>();
        }
        
        protected virtual void OnContextChanged()
        {
        }

        protected virtual void InitializeView()
        {
        }

        protected virtual void DestroyView()
        {
        }

        protected virtual void OnOpen()
        {
            OnOpenAction.TryInvoke(this);
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void OnBecomeVisible()
        {
        }

        protected virtual void OnBecomeInvisible()
        {
        }

        protected virtual void OnBecomeForeground()
        {
        }

        protected virtual void OnBecomeBackground()
        {
            
        }

        /// <summary>
        /// Example: a foreground dialog after SetInteractable(false) gets true &amp;&amp; false, so
        /// its raycaster is disabled; a background dialog stays disabled even while interactable.
        /// </summary>
        private void UpdateRaycaster()
        {
            //Only the active widget should process input events
            raycaster.enabled = (IsForeground && interactable);
        }
    }
}
