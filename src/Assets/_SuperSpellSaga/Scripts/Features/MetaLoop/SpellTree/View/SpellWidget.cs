/*
 * Displays one spell as an icon, a level label, a progress bar and state texts. Its visual state
 * is driven by animator parameters, not by toggling objects directly. SetSpell stores the spell
 * and sets the icon, and UpdateUI recomputes the lock state, level progress and upgrade flags from
 * the spell and the player's soft currency. A click reaches the owner through the callback given
 * to SetClickCallback.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;
using UnityEngine.UI;
using TMPro;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
	public class SpellWidget : AWidget
	{
		[SerializeField]
		AdvancedAnimator animator;

		[SerializeField]
		Image spellIcon;

		[SerializeField]
		TextMeshProUGUI levelTxt;

		[SerializeField]
		TextMeshProUGUI spellPointsTxt;

		[SerializeField]
		TextMeshProUGUI notUnlockableTxt;

		[SerializeField]
		TextMeshProUGUI unlockableTxt;

		[SerializeField]
		protected ProgressBar levelProgressBar;

		Action clickCallback;

		public SpellVO Spell { get; private set; }

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			// Each instance gets a random value in [0, 1] for the animator's CycleOffset
			// parameter.
			this.animator.SetFloat("CycleOffset", UnityEngine.Random.Range(0.0f, 1.0f));
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();
			// Dropping the callback releases the closure and whatever it captured.
			this.clickCallback = null;
		}

		public void SetClickCallback(Action callback)
		{
			this.clickCallback = callback;
		}

		public void SetSpell(SpellVO spell)
		{
			this.Spell = spell;
			this.spellIcon.sprite = spell.SpellDefinition.Visuals.Icon;
			this.UpdateUI();
		}

		public void UpdateUI()
		{
			// Before SetSpell there is nothing to show, so refreshing is a no-op.
			if (this.Spell != null)
			{
				this.UpdateState();
				this.UpdateLevel();
			}
		}

		public void UserActionClicked()
		{
			this.clickCallback.TryInvoke();
		}

		void UpdateState()
		{
			// Setup state
			if (this.Spell.IsUnlockable())
			{
				this.unlockableTxt.SetLocalizedText(new LocalizedText("label_unlockable_spellTree"));
			}
			else
			{
				this.notUnlockableTxt.SetLocalizedText(
					new LocalizedText("label_notUnlockable_spellTree", this.Spell.SpellSlotDefinition.RequiredHeroLevel));
			}

			// Locked spells map to Unlockable or NotUnlockable. Unlocked spells map to Active if
			// activated and Unlocked otherwise.
			var state = EStates.Unlocked;
			
			if (this.Spell.IsLocked())
			{
				state = this.Spell.IsUnlockable() ? EStates.Unlockable : EStates.NotUnlockable;
			}
			else if (this.Spell.IsActivated)
			{
				state = EStates.Active;
			}

			this.SetState(state);
		}			

		void UpdateLevel()
		{
			// Setup level and progress
			this.levelTxt.SetLocalizedText(new LocalizedNumber((int)this.Spell.Level));

			if (this.Spell.HasNextLevel())
			{
				var curSpellUpgradeCost = this.Spell.GetUpgradeCost();
				int curRequiredSpellPoints = curSpellUpgradeCost.SpellPoints;
				// Progress is current points over points needed for the next level. For example,
				// 30 of 40 gives 0.75. Points above the cost give a value above 1, such as 50/40 =
				// 1.25. A cost of 0 yields infinity, or NaN when the points are also 0.
				float progress = (float)(int)this.Spell.SpellPoints / (float)curRequiredSpellPoints;
				this.levelProgressBar.SetProgress(progress);

				// Setup current spell points
				this.spellPointsTxt.SetLocalizedText(new LocalizedText("label_spellPoints_spellTree", this.Spell.SpellPoints, curRequiredSpellPoints));

				// Setup upgradable
				int softCurrency = (int)GlobalContext.GetService<CurrencyService>().GetPlayerSoftCurrency();
				// Upgradeable needs enough spell points. Purchasable additionally needs soft
				// currency at least the upgrade's soft currency cost.
				this.SetIsUpgradable(this.Spell.SpellPoints >= curRequiredSpellPoints, softCurrency >= curSpellUpgradeCost.SoftCurrency);
				
				this.SetIsMaxLevel(false);
			}
			else
			{
				this.spellPointsTxt.SetLocalizedText(new LocalizedText("label_maxLevel_spellTree"));
				this.levelProgressBar.SetProgress(1.0f);
				this.SetIsMaxLevel(true);
				// At max level the bar is full and neither upgrade flag is set.
				this.SetIsUpgradable(false, false);
			}
		}

		void SetIsUpgradable(bool isUpgradeable, bool hasEnoughCurrency)
		{
			bool isPurchasable = isUpgradeable && hasEnoughCurrency;
			this.animator.SetBool("IsUpgradeable", isUpgradeable);
			this.animator.SetBool("IsPurchaseable", isPurchasable);
		}

		void SetIsMaxLevel(bool isMaxLevel)
		{
			this.animator.SetBool("IsMaxLevel", isMaxLevel);
		}

		void SetState(EStates state)
		{
			this.animator.SetInteger("State", (int)state);
			// The state is pushed as the enum's integer value, 0 through 3 in declaration order.
			this.animator.UpdateAnimator(5f);
		}

		private enum EStates
		{
			NotUnlockable,
			Unlockable,
			Unlocked,
			Active
		}
	}
}
