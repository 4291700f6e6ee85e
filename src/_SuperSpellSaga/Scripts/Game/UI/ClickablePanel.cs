/*
 * Turns a UI element into a clickable panel. It implements the EventSystem pointer handlers,
 * tracks whether the pointer is held down, and forwards click, down and up through TryInvoke to
 * Action fields.
 */
using _SuperSpellSaga.Scripts.Helpers.Extensions;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

namespace _SuperSpellSaga.Scripts.Game.UI
{
    public class ClickablePanel : UIBehaviour, IPointerClickHandler,IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// True between a pointer-down and the next pointer-up on this panel; reset in Awake.
        /// </summary>
        public bool IsPointerDown { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            IsPointerDown = false;
        }

        /// <summary>
        /// Plain delegate fields, so assigning with = replaces existing listeners while += combines
        /// them.
        /// </summary>
        public Action OnClickedEvent;
        public Action OnPointerDownEvent;
        public Action OnPointerUpEvent;
        

        /// <summary>
        /// Listens for clicks on this panel.
        /// (Needs an EventSystem in the scene to work)
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData)
        {
            OnClickedEvent.TryInvoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            IsPointerDown = true;
            OnPointerDownEvent.TryInvoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            IsPointerDown = false;
            OnPointerUpEvent.TryInvoke();
        }
    }
}
