/*
 * Plays a two-phase currency reward animation as coroutines. SpawnCurrencies spawns soft and hard
 * currency particles at one position and records which of the two are present. ConsumeCurrencies
 * then pulls those particles into the currency bar widgets, counts up the amounts and plays the
 * optional sounds. It reads the flags stored by the spawn step, so SpawnCurrencies must run first
 * for the same reward. Both phases stagger the two currencies by attractionDelayBetweenCurrencies.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
	public class CurrencyRewardCollectAnimator : MonoBehaviour
	{
		[SerializeField]
		private CurrencyParticleAnimator softCurrencyAnimator;

		[SerializeField]
		private CurrencyParticleAnimator hardCurrencyAnimator;

		[SerializeField]
		private AAudioProvider softCurrencyAudio;

		[SerializeField]
		private AAudioProvider hardCurrencyAudio;

		[SerializeField]
		private float attractionDelayBetweenCurrencies = 0.25f;

		[SerializeField]
		private float countUpDelay = 0.5f;

		[SerializeField]
		private float countUpDuration = 1f;

		[SerializeField]
		private float minimalSpawnTime = 0.5f;

		/// <summary>
		/// Set by SpawnCurrencies and read later by ConsumeCurrencies. A second spawn before
		/// consumption overwrites them.
		/// </summary>
		private bool hasSoftCurrency;

		private bool hasHardCurrency;

		public IEnumerator SpawnCurrencies(Vector2 spawnPosition, bool hasSoftCurrency, bool hasHardCurrency)
		{
			this.hasSoftCurrency = hasSoftCurrency;
			this.hasHardCurrency = hasHardCurrency;
			if (hasSoftCurrency)
			{
				this.softCurrencyAnimator.SpawnParticles(spawnPosition);
				yield return new WaitForSeconds(this.attractionDelayBetweenCurrencies);
			}
			if (hasHardCurrency)
			{
				this.hardCurrencyAnimator.SpawnParticles(spawnPosition);
			}
			// Runs whether or not anything was spawned, so the coroutine lasts at least
			// minimalSpawnTime. With both currencies and the default values it takes 0.25 + 0.5 =
			// 0.75 seconds.
			yield return new WaitForSeconds(this.minimalSpawnTime);
			yield break;
		}

		public IEnumerator ConsumeCurrencies(CurrencyBarWidget currencyBar, int softCurrency, int hardCurrency)
		{
			CurrencyWidget softCurrencyWidget = currencyBar.GetCurrencyWidget(ERewardType.SOFT_CURRENCY);
			CurrencyWidget hardCurrencyWidget = currencyBar.GetCurrencyWidget(ERewardType.HARD_CURRENCY);
			if (this.hasSoftCurrency)
			{
				this.softCurrencyAnimator.AttractParticles(softCurrencyWidget.CurrencyAnchor);
				yield return new WaitForSeconds(this.attractionDelayBetweenCurrencies);
			}
			if (this.hasHardCurrency)
			{
				this.hardCurrencyAnimator.AttractParticles(hardCurrencyWidget.CurrencyAnchor);
			}
			// The wait is always measured on the soft currency animator and anchor, and it scales
			// with that distance. A distance of 4 with countUpDelay 0.5 waits 2 seconds before any
			// count-up starts.
			float attractionDistance = this.softCurrencyAnimator.GetAttractionDistance2D(softCurrencyWidget.CurrencyAnchor);
			yield return new WaitForSeconds(attractionDistance * this.countUpDelay);
			if (this.hasSoftCurrency)
			{
				softCurrencyWidget.AnimateAmount(softCurrency, this.countUpDuration);
				if (this.softCurrencyAudio != null)
				{
					GlobalContext.GetService<AudioPlayerService>().PlaySound(this.softCurrencyAudio.GetAudioClip(), EAudioCategory.Effect, false);
				}
				yield return new WaitForSeconds(this.attractionDelayBetweenCurrencies);
			}
			if (this.hasHardCurrency)
			{
				hardCurrencyWidget.AnimateAmount(hardCurrency, this.countUpDuration);
				if (this.hardCurrencyAudio != null)
				{
					GlobalContext.GetService<AudioPlayerService>().PlaySound(this.hardCurrencyAudio.GetAudioClip(), EAudioCategory.Effect, false);
				}
			}
			// Waits out the last count-up, so a caller that yields on this coroutine resumes only
			// once the numbers have settled.
			yield return new WaitForSeconds(this.countUpDuration);
			yield break;
		}
	}
}
