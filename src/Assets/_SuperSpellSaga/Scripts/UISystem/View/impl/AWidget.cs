using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    public class AWidget : MonoBehaviour
    {
        private EViewState state;

        public RectTransform RectTransform
        {
            get
            {
                return transform as RectTransform;
            }
        }
        
        /// <summary>
        /// Is called by the parent view to initiate widget.
        /// </summary>
        public void Initialize()
        {
            // Only the first call has any effect. The state is never reset, so a destroyed widget
            // is not initialized again.
            if (state == EViewState.NotInitialized)
            {
                state = EViewState.Initialized;
                
                //Initialize child widgets
                List<AWidget> subWidgets = ListPool<AWidget>.Get();
                // The list also holds this widget itself and skips inactive children. The
                // recursion stops because this widget's state is already Initialized.
                GetComponentsInChildren(subWidgets);
                foreach (AWidget subWidget in subWidgets)
                {
                    subWidget.Initialize();
                }
                ListPool<AWidget>.Pool(subWidgets);
                
                // Children are initialized before this widget's own InitializeWidget runs.
                InitializeWidget();
            }
        }

        /// <summary>
        /// Relay to Initialize() if not done already (should be done by the parents Start() call, but hey...).
        /// </summary>
        protected virtual void Start()
        {
            Initialize();
        }

        /// <summary>
        /// Relay to DestroyWidget() if initialized before
        /// </summary>
        private void OnDestroy()
        {
            // DestroyWidget runs only for widgets that were initialized.
            if (state == EViewState.Initialized)
            {
                state = EViewState.Destroyed;
                
                DestroyWidget();
            }
        }

        /// <summary>
        /// Called when the widget is created.
        /// </summary>
        protected virtual void InitializeWidget()
        {
        }

        /// <summary>
        /// Called when the widget is destroyed.
        /// </summary>
        protected virtual void DestroyWidget()
        {
        }

        private enum EViewState
        {
            NotInitialized,
            
            Initialized,
            
            Destroyed
        }
    }
}
