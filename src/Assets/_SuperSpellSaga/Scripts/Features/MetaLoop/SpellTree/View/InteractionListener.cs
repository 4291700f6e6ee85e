using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    /// <summary>
    /// Turns the next tap, drag or swipe anywhere on screen into one callback. It listens to
    /// EasyTouch's static events, so StopListening must be called or the instance stays subscribed.
    /// </summary>
    public class InteractionListener
	{
		private System.Action clickCallback;
		private int listenStartFrame;

		private bool isListening;

		public InteractionListener()
		{

		}

		public void Listen(System.Action callback)
		{
			// The flag stops the handler being added twice, which would fire the callback twice
			// per gesture.
			if (!isListening)
			{
				isListening = true;
				EasyTouch.On_SimpleTap += OnInteractionStarted;
				EasyTouch.On_DragStart += OnInteractionStarted;
				EasyTouch.On_SwipeStart += OnInteractionStarted;
			}

			// Update the time of the click event
			listenStartFrame = Time.frameCount;
			clickCallback = callback;
		}

		public void StopListening()
		{
			if (isListening)
			{
				isListening = false;
				EasyTouch.On_SimpleTap -= OnInteractionStarted;
				EasyTouch.On_DragStart -= OnInteractionStarted;
				EasyTouch.On_SwipeStart -= OnInteractionStarted;
			}
		}

		private void OnInteractionStarted(Gesture gesture)
		{
			// This callback is received through the static EasyTouch events,
			// check if this is actually a new click event
			if (Time.frameCount != listenStartFrame)
			{
				// If it is, pass it to the listener
				this.clickCallback.Invoke();
			}
		}

	}
}
