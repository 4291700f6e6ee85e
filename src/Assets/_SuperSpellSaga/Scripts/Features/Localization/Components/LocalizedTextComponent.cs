using Assets._SuperSpellSaga.Scripts.Features.Localization.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;

using JetBrains.Annotations;

using GameUtilities.Communication.Registries.impl;

using TMPro;

using System;

using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Components
{
	/// <summary>
	/// Keeps the sibling TMP_Text filled with the result of an ILocalizedText and re-localizes it
	/// on every language change while enabled. By default the text is built from the serialized
	/// key; SetText replaces it and updates at once.
	/// </summary>
	[RequireComponent(typeof(TMP_Text))]
	[DisallowMultipleComponent]
	public class LocalizedTextComponent : MonoBehaviour
	{
		#region Variables

		[SerializeField] private string key;

		private ILocalizedText localizedText;
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Calls GetComponent on every access instead of caching the reference.
		/// </summary>
		public TMP_Text TextComponent => GetComponent<TMP_Text>();
		public string Key => key;
		
		#endregion

		#region Unity Lifecycle
		
		private void Awake()
		{
			// A text already given through SetText before Awake is kept instead of being
			// overwritten with the key-based one.
			if (localizedText == null)
			{
				localizedText = new LocalizedText(key);
			}
		}
		
		private void Start()
		{
			UpdateText();
		}

		private void OnEnable()
		{
			// The subscription is added in OnEnable and removed in OnDisable, so only enabled
			// components react, and disabled or destroyed ones leave no listener behind.
			GlobalContext.GetSignal<LanguageChangedSignal>().AddListener(OnLanguageChanged);
		}

		private void OnDisable()
		{
			GlobalContext.GetSignal<LanguageChangedSignal>().RemoveListener(OnLanguageChanged);
		}

		#endregion
		
		#region Interface
        
		public void SetText([NotNull] ILocalizedText text)
		{
			if (text == null)
			{
				// A null text is refused before assignment, so the previous text stays in place.
				throw new ArgumentNullException("Localized text is null!");
			}
			
			localizedText = text;
			
			UpdateText();
		}

		/// <summary>
		/// localizedText must be set first, by Awake or SetText; before that it is null.
		/// </summary>
		public void UpdateText()
		{
			TextComponent.text = localizedText.Localize();
		}

		#endregion

		#region SignalHandling

		private void OnLanguageChanged()
		{
			UpdateText();
		}

		#endregion
	}
}
