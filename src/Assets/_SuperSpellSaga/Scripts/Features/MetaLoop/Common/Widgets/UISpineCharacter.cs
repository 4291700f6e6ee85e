/*
 * A hero view backed by a Spine SkeletonGraphic. It plays named animations on track 0 and returns
 * to Idle after one-shot actions. Animation names come from the serialized Animations set, and
 * each name is checked against the skeleton data before playing, so a missing name is skipped. It
 * also swaps materials and restores the one cached in Awake.
 */
using System.Linq;

using Spine.Unity;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class UISpineCharacter : HeroView
	{
		[SerializeField]
		private SkeletonGraphic skeleton;
		[SerializeField]
		private Animations animations;
		[SerializeField]
		private Transform scaleNode;

		private Material defaultMaterial;

		public SkeletonGraphic Skeleton => skeleton;

		public bool IsIdleAnimation
		{
			get
			{
				// Only track 0 is checked; an empty track counts as not idle.
				Spine.TrackEntry currentAnimation = skeleton.AnimationState.GetCurrent(0);
				
				return currentAnimation != null && currentAnimation.Animation.Name == animations.Idle;
			}
		}
		
		[System.Serializable]
		public class Animations
		{
			public string[] Actions;
			public string Idle      = "Idle";
			public string Select    = "Victory";
			public string LevelUp   = "Victory";
		}
		

		private void Awake()
		{
			// Caches the prefab's material so SetDefaultMaterial can restore it after SetMaterial.
			defaultMaterial = skeleton.material;
		}
        
		
		public override void SetScale(float scale)
		{
			if (scaleNode == null)
			{
				// Without a scale node, the skeleton's existing scale is multiplied, so repeated
				// calls compound (2 then 2 gives 4). With a node, the scale is set absolutely.
				skeleton.transform.localScale *= scale;
			}
			else
			{
				scaleNode.localScale = new Vector3(scale, scale, scale);
			}
		}


		public void SetMaterial(Material material)
		{
			skeleton.material = material;
		}


		public void SetDefaultMaterial()
		{
			skeleton.material = defaultMaterial;
		}


		public void PlaySelectAnimation()
		{
			PlayAnimationAndThenIdle(animations.Select);
		}


		public void PlayIdleAnimation()
		{
			if (IsValidAnimation(animations.Idle))
			{
				skeleton.AnimationState.SetAnimation(0, animations.Idle, true);
			}
		}


		public void PlayRandomActionAnimation()
		{
			if (animations.Actions.Length > 0)
			{
				// Random.Range with int arguments excludes the upper bound, so any index of the
				// array can be picked.
				string animation = animations.Actions[Random.Range(0, animations.Actions.Length)];
	            
				if (IsValidAnimation(animation))
				{
					PlayAnimationAndThenIdle(animation);
				}
			}
		}


		public void PlayLevelUpAnimation()
		{
			PlayAnimationAndThenIdle(animations.LevelUp);
		}

		
		public void PlayQuestFinishedAnimation()
		{
			PlayAnimationAndThenIdle(animations.LevelUp);
		}


		private bool IsValidAnimation(string animationName)
		{
			return skeleton.SkeletonData.FindAnimation(animationName) != null;
		}


		private void PlayAnimationAndThenIdle(string animationName)
		{
			if (IsValidAnimation(animationName))
			{
				// The action is set on track 0 and Idle is queued behind it on the same track; if
				// Idle is missing, the action keeps looping.
				skeleton.AnimationState.SetAnimation(0, animationName, true);

				if (IsValidAnimation(animations.Idle))
				{
					skeleton.AnimationState.AddAnimation(0, animations.Idle, true, 0);
				}
			}
		}


		public void StopAnimations()
		{
			// Clears every track with a zero mix duration.
			skeleton.AnimationState.SetEmptyAnimations(0);
		}
	}
}
