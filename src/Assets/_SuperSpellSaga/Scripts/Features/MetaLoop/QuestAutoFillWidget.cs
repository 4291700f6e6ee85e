/*
 * Wraps an auto-fill button whose clicks go to a callback assigned by the owner. It also sets the
 * animator's "IsEnabled" parameter to reflect whether support is enabled.
 */
using System;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
	public class QuestAutoFillWidget : AWidget
	{
		public Action AutoFillCallback { get; set; }

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private Button autoFillButton;

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			this.autoFillButton.onClick.AddListener(this.OnAutoFillClicked);
		}

		public void SetSupportEnabled(bool isEnabled)
		{
			this.animator.SetBool("IsEnabled", isEnabled);
		}

		private void OnAutoFillClicked()
		{
			// AutoFillCallback is read at click time, so the owner may assign it after
			// initialization.
			this.AutoFillCallback.TryInvoke();
		}
	}
}
