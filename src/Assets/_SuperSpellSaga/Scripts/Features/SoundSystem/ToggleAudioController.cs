/*
 * Plays one sound when the ToggleWidget on the same GameObject changes: the activated provider
 * when it turns on and the deactivated provider when it turns off. The listener is attached only
 * while this component is enabled.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	[RequireComponent(typeof(ToggleWidget))]
	public class ToggleAudioController : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField]
		private AAudioProvider audioProviderActivated;

		[SerializeField]
		private AAudioProvider audioProviderDeactivated;

		#endregion

		#region Private Fields

		private ToggleWidget toggle;

		#endregion

		#region Lifecycle methods

		private void Awake()
		{
			// The toggle is fetched in Awake because Unity calls Awake before OnEnable, which
			// needs it to attach the listener.
			this.toggle = this.GetComponent<ToggleWidget>();
		}

		private void OnEnable()
		{
			this.toggle.OnChanged.AddListener(this.OnToggleChanged);
		}

		private void OnDisable()
		{
			this.toggle.OnChanged.RemoveListener(this.OnToggleChanged);
		}

		#endregion

		#region Event Handlers

		private void OnToggleChanged(bool isActivated)
		{
			// Example: a change to true plays audioProviderActivated, and a change to false plays
			// audioProviderDeactivated.
			AAudioProvider audioProvider = isActivated ? this.audioProviderActivated : this.audioProviderDeactivated;

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

			audioPlayerService.PlaySound(audioProvider.GetAudioClip());
		}

		#endregion
	}
}
