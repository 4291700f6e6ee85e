/*
 * Base for map reward animations. Subclasses declare the condition type they handle, and
 * AcceptsReward matches a reward against it by default. The reward given to SetReward is stored
 * for the subclass's Play coroutine.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
	public abstract class MapRewardAnimator : MonoBehaviour
	{
		protected Reward reward { get; private set; }

		public abstract EConditionType ConditionType { get; }

		public void SetReward(Reward reward)
		{
			this.reward = reward;
		}

		public virtual bool AcceptsReward(Reward reward)
		{
			return reward.ConditionType == ConditionType;
		}

		public abstract IEnumerator Play();
	}
}
