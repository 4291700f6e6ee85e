/*
 * Map widget for the boss. It shows a copy of the boss character, mirrors the boss state into its
 * own animator and into a separate MapBossVisuals, and forwards clicks to ClickDelegate.
 * SetBossVisuals must be called before SetState, which uses the visuals without a null check.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class MapBossWidget : AWidget
	{
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(MapBossWidget));

		[SerializeField]
		private HeroAnchor heroAnchor;
		[SerializeField]
		private Button clickArea;
		[SerializeField]
		private AdvancedAnimator animator;

		private MapBossVisuals bossVisuals;

		public Action ClickDelegate { get; set; }

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			clickArea.onClick.AddListener(OnClicked);
		}

		public void SetBoss(UICharacter boss)
		{
			heroAnchor.SetHero(Instantiate(boss));
		}

		public void SetState(EMapBossStates state, bool instant = false)
		{
			animator.SetInteger("State", (int)state);

			bossVisuals.SetState(state, instant);
			if (instant)
			{
				// For an instant change, the animator jumps straight to the state named like the
				// enum member and skips transitions.
				int hash = Animator.StringToHash(state.ToString());
				animator.Animator.Play(hash);
			}
		}

		private void OnClicked()
		{
			LOGGER.LogInfo("Button Clicked: Request Boss Fight!");

			ClickDelegate.TryInvoke();
		}

		public void SetBossVisuals(MapBossVisuals bossVisuals)
		{
			this.bossVisuals = bossVisuals;
		}
	}
}
