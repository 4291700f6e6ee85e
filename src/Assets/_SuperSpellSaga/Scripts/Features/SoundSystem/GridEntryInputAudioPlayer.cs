/*
 * Turns global match signals into sound effects: chain selection changes, finished chains, spell
 * hits, broken spell effects, level-ups, mana spawns and destructions, and falling cards. All
 * eight listeners are added in Start and removed in OnDestroy. The handlers for chains, finished
 * chains, level-ups and falling cards act only for the local player. Spawn and destroy sounds are
 * throttled by flags that a TimerService callback clears after 0.2. Each falling card keeps its
 * sound handle in a callback stored in fallingGridEntryMap until the card reaches its position;
 * then that sound stops and a landing sound plays.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class GridEntryInputAudioPlayer : MonoBehaviour
	{
		#region Private Serialized Fields

		[SerializeField]
		private AAudioProvider addedToChainAudio;

		[SerializeField]
		private AAudioProvider removedFromChainAudio;

		[SerializeField]
		private AAudioProvider fallingCardAudio;

		[SerializeField]
		private AAudioProvider cardReachedGroundAudio;

		[SerializeField]
		private AAudioProvider finishSpellChainAudio;

		#endregion


		#region Private Fields

		/// <summary>
		/// Maps each falling card of the local player to the callback registered on its
		/// reached-position signal. This lets the callback be removed later, and a second visual
		/// for an entry that is already in the map is refused with an error log.
		/// </summary>
		private Dictionary<IGridEntry, Action> fallingGridEntryMap;

		[SerializeField]
		private AAudioProvider destroyManaAudio;

		/// <summary>
		/// True for a TimerService delay of 0.2 after a destroy sound starts. Destroy events in
		/// that window play nothing, so many entries destroyed together give a single sound.
		/// </summary>
		private bool destroyManaPlaying;

		[SerializeField]
		private AAudioProvider spawnManaAudio;

		/// <summary>
		/// True for a TimerService delay of 0.2 after a spawn sound starts. Spawn events in that
		/// window play nothing, so many entries spawned together give a single sound.
		/// </summary>
		private bool spawnManaPlaying;

		[SerializeField]
		private AAudioProvider breakSpellAudio;

		[SerializeField]
		private AAudioProvider playerLevelUpAudioProvider;

		/// <summary>
		/// Delay passed to the TimerService before the level-up sound plays.
		/// </summary>
		[SerializeField]
		private int playerLevelUpAudioDelay = 1;

		#endregion

		#region Lifecycle methods

		private void Start()
		{
			fallingGridEntryMap = new Dictionary<IGridEntry, Action>();

			GlobalContext.Signals.Get<AddedGridEntryVisualSignal>().AddListener(OnAddedGridEntryVisual);
			GlobalContext.Signals.Get<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
			GlobalContext.Signals.Get<AddSpellToCastQeueSignal>().AddListener(OnAddSpellToCastQueue);
			GlobalContext.Signals.Get<DestroyGridEntrySignal>().AddListener(OnDestroyGridEntrySignal);
			GlobalContext.Signals.Get<SpawnGridEntrySignal>().AddListener(OnSpawnGridEntry);
			GlobalContext.Signals.Get<PlayerLeveledUpSignal>().AddListener(OnPlayerLevelUp);
			GlobalContext.Signals.Get<ActiveSpellEffectCanceledSignal>().AddListener(OnCancelActiveSpellEffect);
			GlobalContext.Signals.Get<SpellHitReceivedSignal>().AddListener(OnSpellHitReceived);
		}

		private void OnDestroy()
		{
			GlobalContext.Signals.Get<AddedGridEntryVisualSignal>().RemoveListener(OnAddedGridEntryVisual);
			GlobalContext.Signals.Get<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
			GlobalContext.Signals.Get<AddSpellToCastQeueSignal>().RemoveListener(OnAddSpellToCastQueue);
			GlobalContext.Signals.Get<DestroyGridEntrySignal>().RemoveListener(OnDestroyGridEntrySignal);
			GlobalContext.Signals.Get<SpawnGridEntrySignal>().RemoveListener(OnSpawnGridEntry);
			GlobalContext.Signals.Get<PlayerLeveledUpSignal>().RemoveListener(OnPlayerLevelUp);
			GlobalContext.Signals.Get<ActiveSpellEffectCanceledSignal>().RemoveListener(OnCancelActiveSpellEffect);
			GlobalContext.Signals.Get<SpellHitReceivedSignal>().RemoveListener(OnSpellHitReceived);
		}

		#endregion

		#region Signal Callbacks

		private void OnSpellHitReceived(bool withDamage, SpellCastVO spellCastVo)
		{
			// Hits with no targets make no sound. Only the first target's character definition
			// chooses the hit sound.
			if (spellCastVo.Targets == null || spellCastVo.Targets.Count == 0)
			{
				return;
			}

			SpellCastTargetVO target0 = spellCastVo.Targets[0];

			AAudioProvider teamHitAudio = target0.Player.TheCharacterDefinition.HitAudio;

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

			if (teamHitAudio != null)
			{
				audioPlayerService.PlaySound(teamHitAudio.GetAudioClip(), false);
			}

			// The character hit sound and the mana type's impact sound can both play for the same
			// hit.
			AAudioProvider spellTypeHitAudio = spellCastVo.Spell.ManaType.ImpactAudioProvider;

			if (spellTypeHitAudio != null)
			{
				audioPlayerService.PlaySound(spellTypeHitAudio.GetAudioClip(), false);
			}
		}

		private void OnCancelActiveSpellEffect(ActiveSpell spell)
		{
			if (breakSpellAudio == null)
			{
				return;
			}

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

			audioPlayerService.PlaySound(breakSpellAudio.GetAudioClip(), false);

		}

		private void OnPlayerLevelUp(PlayerLevelUpVO playerLevelData)
		{
			// Level-ups of other players make no sound.
			if (!playerLevelData.Player.IsLocalPlayer)
			{
				return;
			}

			if (playerLevelUpAudioProvider != null)
			{
				// The lambda reads playerLevelUpAudioProvider when the timer fires, not when the
				// level-up happens.
				GlobalContext.GetService<TimerService>().AddTimer(() =>
				{
					AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
					audioPlayerService.PlaySound(playerLevelUpAudioProvider.GetAudioClip(), false);
				}, playerLevelUpAudioDelay);
			}
		}

		private void OnSpawnGridEntry(GridEntrySpawnVO gridEntrySpawn)
		{
			if (spawnManaAudio == null)
			{
				return;
			}

			if (spawnManaPlaying)
			{
				return;
			}

			// Spawns with no source are silent. ActiveSpell spawns play after a delay of 0.5, and
			// every other source plays at once.
			if (gridEntrySpawn.Source == ESpawnSources.None)
			{
				return;
			}

			if (gridEntrySpawn.Source == ESpawnSources.ActiveSpell)
			{
				GlobalContext.GetService<TimerService>().AddTimer(() =>
				{
					// The flag is checked again when the timer fires. For example, three
					// ActiveSpell spawns in one frame schedule three timers, but only the first
					// timer to fire plays, because it sets the flag that the other two then see.
					if (spawnManaPlaying)
					{
						return;
					}

					AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
					audioPlayerService.PlaySound(spawnManaAudio.GetAudioClip());

					spawnManaPlaying = true;

					GlobalContext.GetService<TimerService>().AddTimer(() =>
					{
						spawnManaPlaying = false;
					}, 0.2f);

				}, 0.5f);
			}
			else
			{
				AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

				audioPlayerService.PlaySound(spawnManaAudio.GetAudioClip());

				spawnManaPlaying = true;

				GlobalContext.GetService<TimerService>().AddTimer(() =>
				{
					spawnManaPlaying = false;
				}, 0.2f);
			}
		}

		private void OnDestroyGridEntrySignal(IGridEntry gridEntry, GridEntryDestroyEventVO destroyEvent)
		{
			if (destroyManaAudio == null)
			{
				return;
			}

			if (destroyManaPlaying)
			{
				return;
			}

			// Clear, None and Timeout destructions are silent; any other source plays the destroy
			// sound.
			if (destroyEvent.Source == EDestructionSources.Clear || destroyEvent.Source == EDestructionSources.None || destroyEvent.Source == EDestructionSources.Timeout)
			{
				return;
			}

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();

			audioPlayerService.PlaySound(destroyManaAudio.GetAudioClip());

			destroyManaPlaying = true;

			GlobalContext.GetService<TimerService>().AddTimer(() =>
			{
				destroyManaPlaying = false;
			}, 0.2f);
		}

		private void OnAddSpellToCastQueue(SpellCastVO spell)
		{
			if (finishSpellChainAudio == null)
			{
				return;
			}

			// Only spells queued by the local player play the finished-chain sound.
			if (!spell.Caster.IsLocalPlayer)
			{
				return;
			}

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
			audioPlayerService.PlaySound(finishSpellChainAudio.GetAudioClip());
		}

		/// <summary>
		/// Runs when a falling card reaches its position. It removes the card's listener and map
		/// entry so it acts once, stops the falling sound and plays the landing sound. If the entry
		/// is null, off the grid or has no handle, it returns before doing any of this, so the
		/// falling sound is not stopped here and the map entry stays.
		/// </summary>
		private void OnGridEntryReachedPosition(IGridEntry gridEntry, AudioPlayerHandle handle)
		{
			if (gridEntry == null || !gridEntry.IsOnGrid || handle == null)
			{
				return;
			}

			Action callback;
			// The stored delegate is the same instance that was registered, and it is what
			// RemoveListener receives here.
			if (fallingGridEntryMap.TryGetValue(gridEntry, out callback))
			{
				gridEntry.Attachment.InteractionEventDispatcher.EntryReachedPositionSignal.RemoveListener(callback);
				fallingGridEntryMap.Remove(gridEntry);
			}

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
			audioPlayerService.StopSound(handle);

			if (cardReachedGroundAudio != null)
			{
				audioPlayerService.PlaySound(cardReachedGroundAudio.GetAudioClip());
			}

		}

		private void OnAddedGridEntryVisual(IGridEntry gridEntry)
		{
			// Only cards on the local player's grid get falling sounds.
			if (gridEntry == null || !gridEntry.Grid.Owner.IsLocalPlayer)
			{
				return;
			}

			if (fallingGridEntryMap.ContainsKey(gridEntry))
			{
				Debug.LogError("GRID ENTRY ALREADY ADDED: " + gridEntry.Coordinates);
				return;
			}

			if (fallingCardAudio != null)
			{
				AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
				AudioPlayerHandle handle = audioPlayerService.PlaySound(fallingCardAudio.GetAudioClip());

				// With no handle there is no sound to stop later, so no listener or map entry is
				// added, and the same entry is accepted again on a later visual.
				if (handle != null)
				{
					// The reached-position signal passes no arguments, so the lambda captures this
					// card and its handle to stop the right sound.
					Action callback = () => OnGridEntryReachedPosition(gridEntry, handle);
					gridEntry.Attachment.InteractionEventDispatcher.EntryReachedPositionSignal.AddListener(callback);
					fallingGridEntryMap.Add(gridEntry, callback);
				}
			}
		}

		private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes spellChainActionType)
		{
			if (!spellChain.Owner.IsLocalPlayer)
			{
				return;
			}

			AAudioProvider actionAudio = null;
			// Action types other than Select and Deselect leave actionAudio null and play nothing.
			switch (spellChainActionType)
			{

				case EActionTypes.Select:
					actionAudio = addedToChainAudio;
					break;
				case EActionTypes.Deselect:
					actionAudio = removedFromChainAudio;
					break;
			}

			AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
			if (actionAudio != null)
			{
				audioPlayerService.PlaySound(actionAudio.GetAudioClip());
			}
		}

		#endregion
	}
}
