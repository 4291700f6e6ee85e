/*
 * Slot reward view for rewards with no condition. It only drives animator parameters: whether the
 * reward can be collected, the unlock trigger on spawn, and the collect animation with an optional
 * sound.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class InstantSlotRewardWidget : SlotRewardWidget
	{
		[SerializeField]
		protected Animator animator;
		[SerializeField]
		protected AAudioProvider collectAudio;

		public override EConditionType RewardConditionType => EConditionType.NONE;

		public override void SetReward(MapReward reward)
		{
			animator.SetBool("IsCollectable", !reward.IsLocked);
		}

		public override void Spawn()
		{
			animator.SetTrigger("Unlock");
		}

		public override void Collect()
		{
			animator.SetTrigger("Collect");
			// Without an audio provider, the collect animation still plays silently.
			if (collectAudio != null)
				GlobalContext.GetService<AudioPlayerService>().PlaySound(collectAudio.GetAudioClip(), EAudioCategory.Effect, false);
		}
	}
}
