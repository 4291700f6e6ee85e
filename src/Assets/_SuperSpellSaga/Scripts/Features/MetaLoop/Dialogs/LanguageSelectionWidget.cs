/*
 * Represents one selectable row in a language list. It stores one culture and shows its language
 * code as the label. It toggles an active-state object as the highlight and forwards a user press
 * to the callback its controller assigned.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using SmartLocalization;
using System;
using TMPro;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Dialogs
{
	public class LanguageSelectionWidget : AWidget
	{
		[SerializeField]
		private TextMeshProUGUI languageNameTxt;

		[SerializeField]
		private GameObject activeState;

		public Action SelectCallback { get; set; }

		public SmartCultureInfo Language { get; private set; }

		public void SetLanguage(SmartCultureInfo language)
		{
			Language = language;
			languageNameTxt.SetText(language.languageCode);
		}

		public void SetIsSelect(bool isSelected)
		{
			activeState.SetActive(isSelected);
		}

		public void UserActionSelect()
		{
			SelectCallback.TryInvoke();
		}
	}
}
