/*
 * Shows one map stage: its number and name, a points progress bar with text, and the player's hero
 * while the stage is Active. The animator's StageState integer holds the stage state. The private
 * SetState either forces a jump through ForceState or lets the animator transition. The
 * play-animation methods force the start state, step the animator, then request the end state so
 * the transition plays. AnimateStagePoints counts points up over one clip's length.
 */
using System.Collections;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class MapStageWidget : AWidget
	{
		[SerializeField]
		private LocalizedTextComponent stageNumberTxt;
		[SerializeField]
		private LocalizedTextComponent stageNameTxt;
		//VISUALS
		[SerializeField]
		private LocalizedTextComponent stageProgressTxt;
		[SerializeField]
		private ProgressBar stageProgressBar;
		[SerializeField]
		private HeroAnchor heroAnchor;
		[SerializeField]
		private Animator animator;

		private EMapStageStates stageState;

		private int currentPoints;
		private int requiredStagePoints;

		public int StageId { get; private set; }

		protected override void InitializeWidget()
		{
			base.InitializeWidget();

			GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().AddListener(UpdateHero);
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();

			GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().RemoveListener(UpdateHero);
		}

		public void SetRequiredStagePoints(int requiredPoints)
		{
			requiredStagePoints = requiredPoints;
			// Clamps points already held, so lowering the requirement never leaves progress above
			// 1.
			currentPoints = Mathf.Min(currentPoints, requiredStagePoints);
		}

		public void SetCurrentStagePoints(int stagePoints)
		{
			// Points are capped at the requirement. For example, 12 points against 10 required
			// shows 10/10 and a full bar.
			currentPoints = Mathf.Min(stagePoints, requiredStagePoints);
			stageProgressTxt.SetKey(stageProgressTxt.Key, currentPoints, requiredStagePoints);
			stageNameTxt.UpdateText();

			float progress = (float)currentPoints / requiredStagePoints;
			stageProgressBar.SetProgress(progress);
		}

		public void SetState(EMapStageStates state)
		{
			stageState = state;
			SetState(state, true);

			if (state == EMapStageStates.Active)
				UpdateHero();
			else
				heroAnchor.DestroyHero();
		}

		public void PlayFinishAnimation()
		{
			SetState(EMapStageStates.Active, true);
			// A tiny animator step applies the forced Active state before Finished is requested,
			// so the transition from Active to Finished actually plays.
			animator.Update(Mathf.Epsilon);
			SetState(EMapStageStates.Finished, false);
		}

		public void PlayUnlockAnimation()
		{
			SetState(EMapStageStates.Locked, true);
			animator.Update(Mathf.Epsilon);
			SetState(EMapStageStates.Active, false);
		}

		public IEnumerator AnimateStagePoints(int previousAmount, int newAmount)
		{
			SetState(EMapStageStates.Active, true);

			// Only the end value is capped; previousAmount is used as given.
			newAmount = Mathf.Min(newAmount, requiredStagePoints);

			animator.SetTrigger("GainStagePoints");

			yield return new WaitForAnimationStateEnter(animator, "StagePointUpdate", 0);

			// The count-up lasts as long as the StagePointUpdate clip on layer 0.
			float duration = animator.GetCurrentAnimatorStateInfo(0).length;
			float startProgress = (float)previousAmount / requiredStagePoints;
			float endProgress = (float)newAmount / requiredStagePoints;
			float time = 0f;
			while (time <= duration)
			{
				float timeProgress = time / duration;

				// For example, going from 2 to 8 points halfway through, Lerp gives 5 and the text
				// shows 5 over the requirement.
				int stagePoints = Mathf.RoundToInt(Mathf.Lerp(previousAmount, newAmount, timeProgress));

				stageProgressBar.SetProgress(Mathf.Lerp(startProgress, endProgress, timeProgress));
				stageProgressTxt.SetKey(stageProgressTxt.Key, stagePoints, requiredStagePoints);
				stageNameTxt.UpdateText();

				yield return null;
				time += Time.deltaTime;
			}

			// Sets the exact end value, since the loop can stop with timeProgress short of 1.
			SetCurrentStagePoints(newAmount);
		}

		private void SetState(EMapStageStates state, bool forceState)
		{
			animator.SetInteger("StageState", (int)state);
			// Resetting the trigger cancels a pending forced jump, so the animator takes the
			// normal transition.
			if (forceState)
				animator.SetTrigger("ForceState");
			else
				animator.ResetTrigger("ForceState");
		}

		private void UpdateHero()
		{
			// Only an Active stage shows the hero, so signals that arrive in other states are
			// ignored.
			if (stageState == EMapStageStates.Active)
			{
				IGameState gameState = GlobalContext.GetModel<IGameState>();
				CharacterDefinition activeCharacter = gameState.Profile.ActiveCharacter.CharacterDefinition;
				heroAnchor.SetHero(Instantiate(activeCharacter.UiPrefab));
			}
		}

		public void SetStage(int stageId, int stageNumber, ILocalizedText stageName)
		{
			StageId = stageId;
			stageNameTxt.SetText(stageName);
			stageNumberTxt.SetText(new LocalizedText(stageNumberTxt.Key, stageNumber));
		}
	}
}
