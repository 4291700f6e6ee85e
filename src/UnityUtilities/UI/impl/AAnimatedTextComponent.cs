/*
 * Base for text components that animate each new text into a wrapped UI Text. Setting text stores
 * it and restarts the animation if the object is active in the hierarchy, or queues it for
 * OnEnable otherwise. Every start first runs FinishAnimation, which stops running coroutines,
 * writes the stored text into the Text and clears the queue flag. Subclasses then animate through
 * AnimateText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.api;

namespace UnityUtilities.UI.impl
{
    public abstract class AAnimatedTextComponent : ATextComponent
    {
        #region Fields

        [SerializeField]
        private Text textComponent;

        private bool _animationQueued;

        private string _currentText;

        #endregion

        #region Properties

        protected Text TextComponent
        {
            get
            {
                return textComponent;
            }
        }

        public override string text
        {
            get
            {
                return _currentText;
            }
            set
            {
                _currentText = value;

                if (gameObject.activeInHierarchy)
                {
                    StartAnimation();
                }
                else
                {
                    // Coroutines cannot start on an inactive object, so the animation waits for
                    // OnEnable.
                    _animationQueued = true;
                }
            }
        }

        public override Color color
        {
            get
            {
                return textComponent.color;
            }
            set
            {
                textComponent.color = value;
            }
        }

        #endregion

        #region Methods

        #region Lifecycle

        protected virtual void OnEnable()
        {
            if (_animationQueued)
            {
                StartAnimation();
            }
        }

        #endregion

        private void StartAnimation()
        {
            FinishAnimation();

            StartCoroutine(AnimateText(_currentText));
        }

        public void FinishAnimation()
        {
            // This also cancels a pending SetTextDelayed from the base class, which runs on this
            // same behaviour.
            StopAllCoroutines();

            textComponent.text = _currentText;

            _animationQueued = false;
        }

        protected abstract IEnumerator AnimateText(string text);

        #endregion
    }
}
