/*
 * Plays a one-shot sound each time the Button on the same GameObject is clicked. It uses the
 * click-specific provider when one is set and the general provider otherwise. The click listener
 * is added in Start and removed in OnDestroy.
 */
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	[RequireComponent(typeof(Button))]
	public class AudioControllerComponent_Button : MonoBehaviour
	{
		#region Serialized Properties

		[SerializeField]
		private AAudioProvider audioProvider_any;

		[SerializeField]
		private AAudioProvider audioProvider_buttonClicked;

		#endregion


		#region Properties

		public AAudioProvider AudioProviderAny
		{
			get
			{
				return this.audioProvider_any;
			}

			set
			{
				this.audioProvider_any = value;
			}
		}

		#endregion


		#region Private Fields

		private Button button;

		#endregion


		#region Lifecycle Methods

		void Start()
		{
			this.button = this.GetComponent<Button>();
			this.button.onClick.AddListener(this.OnButtonClicked);
		}

		void OnDestroy()
		{
			// button is still null if Start never ran before destruction, and then there is no
			// listener to remove.
			if (this.button != null)
			{
				this.button.onClick.RemoveListener(this.OnButtonClicked);
			}
		}

		#endregion


		#region Events Handlers

		void OnButtonClicked()
		{
			// Example: with only audioProvider_any assigned, that provider plays; with both
			// assigned, audioProvider_buttonClicked wins.
			AAudioProvider audioProviderToPlay = this.audioProvider_buttonClicked ?? this.audioProvider_any;

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

			audioPlayerService.PlaySound(audioProviderToPlay.GetAudioClip());
		}

		#endregion
	}
}
