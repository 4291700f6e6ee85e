/*
 * Mini visualizer for token entries. It shows the token definition's icon and, while active, runs
 * a coroutine that writes the token's elapsed life to the icon material's "_Threshold" value each
 * frame. Progress comes from the match state's tick counter plus the fraction of the current tick
 * already elapsed, measured from the last tick's time stamp. The bar therefore moves smoothly
 * between ticks. Updates pause while the match is paused or token updating is off. The coroutine
 * starts from SetAttachment when the object is active, or from OnEnable once an entry exists.
 */
using System.Collections;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using Assets._SuperSpellSaga.Scripts.Game.Match;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Registries.impl;

using UnityUtilities.UI.Helpers;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.MiniScrollVisualizers
{
	public class MiniTokenEntryVisualizer : AMiniEntryVisualizer<TokenEntryAttachment>
	{
		#region Variables
		
		[SerializeField] private SpriteRenderer icon;
		
		#endregion
        
		#region Override

		protected override void SetAttachment(TokenEntryAttachment attachment)
		{
			base.SetAttachment(attachment);
			
			icon.sprite = attachment.Definition.Visuals.Icon;

			// StartCoroutine is only called on an active, enabled behaviour; an inactive one is
			// picked up by OnEnable when it becomes active again.
			if (isActiveAndEnabled)
			{
				StartCoroutine(ShowLifeTime());
			}
		}
        
		#endregion

		#region Unity Lifecycle
		
		/// <summary>
		/// Coroutines stop when the GameObject is deactivated, so the countdown is started again
		/// here on re-enable. The GridEntry check keeps it from running before any attachment
		/// exists.
		/// </summary>
		private void OnEnable()
		{
			if (GridEntry != null)
			{
				StartCoroutine(ShowLifeTime());
			}
		}

		#endregion
		
		#region Helper

		private IEnumerator ShowLifeTime()
		{
			// The model is fetched once and kept for the whole run, since CurrentTick and
			// LastTickTimeStamp are read from it every frame.
			IMatchStateModel model = GlobalContext.GetModel<IMatchStateModel>();
			
			// Elapsed ticks since spawn; the token's tick values are cast to int before
			// subtracting.
			ObscuredInt currentTick = (int)model.CurrentTick - (int)Attachment.SpawnTick;
			
			// The loop ends once the elapsed ticks pass the token's lifetime, so the coroutine stops by
			// itself when the token's life runs out.
			while (currentTick <= (int)Attachment.DestructionTick - (int)Attachment.SpawnTick)
			{
				bool isMatchRunning = !GlobalContext.GetModel<IMatchPauseModel>().IsPaused;
				bool tokensIsActive = GlobalContext.GetModel<ITokenModel>().UpdateTokens;
				
				// While paused or while tokens are frozen, neither the elapsed count nor the
				// threshold changes, so the bar holds still and the loop just waits frame by
				// frame.
				if (isMatchRunning && tokensIsActive)
				{
					currentTick = (int)model.CurrentTick - (int)Attachment.SpawnTick;
					
					ObscuredFloat tokenLifeTime = (float) ((int) Attachment.DestructionTick - (int) Attachment.SpawnTick);
					float timeSinceLastTick = Time.time - model.LastTickTimeStamp;
					// This is the fraction of the current tick already passed. It is capped at 1,
					// so a late tick never pushes the bar past the next whole tick.
					float percentageBarFilling = Mathf.Min(timeSinceLastTick / MatchTypes.TICK_TIME, 1);
					// Worked example: SpawnTick 10, DestructionTick 14, CurrentTick 12, and half a
					// tick since the last one. That gives (2 + 0.5) / 4 = 0.625.
					ObscuredFloat threshold = (currentTick + percentageBarFilling) / tokenLifeTime;

					icon.material.SetFloat("_Threshold", threshold);
				}

				yield return null;
			}
		}
		
		#endregion
	}
}
