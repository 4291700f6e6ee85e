/*
 * Plays the configured audio each time the ADialog on the same GameObject opens. It hooks the
 * dialog's open action in Awake and calls the base class's Play.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class ACC_OnDialogOpen : AudioControllerComponent
	{
		#region Log

		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ACC_OnDialogOpen));

		#endregion


		#region Serialized Properties

		[SerializeField]
		private AAudioProvider onEnableAudio;

		#endregion

		#region Inherited methods

		public override AAudioProvider AudioProvider
		{
			get { return onEnableAudio; }
		}

		#endregion


		#region Lifecycle methods

		private void Awake()
		{
			// Add open action if Dialog component exists
			ADialog dialog = gameObject.GetComponent<ADialog>();

			// If this GameObject has no ADialog, nothing is hooked and this component never starts
			// a sound.
			if (dialog != null)
			{
				dialog.OnOpenAction += OnOpen;
			}
		}

		#endregion

		#region Callbacks

		private void OnOpen(ADialog dialog)
		{
			Play();
		}

		#endregion
	}
}
