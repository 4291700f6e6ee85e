using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityUtilities.Animation;
using UnityUtilities.Animation.Parameters;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
	/// <summary>
	/// Drives the animator of a spell-category graphic attached to a grid entry. On Awake it sets
	/// the inspector's loop-idle choice as a default animator parameter. SetAttachment subscribes
	/// to that entry's reached-position signal, and the first dispatch fires "SpawnPositionReached"
	/// once and drops the listener. Once the position has been reached, re-enabling the object
	/// jumps straight to idle with "ForceIdle".
	/// </summary>
	public class SpellCategoryVisualizer : MonoBehaviour
	{
		#region Variables

		[SerializeField] private AdvancedAnimator animator;
		
		[SerializeField] private bool loopIdle;

		/// <summary>
		/// Only exposed through OnlyForFirstSpawn; nothing in this class reads it.
		/// </summary>
		[SerializeField] private bool onlyForFirstSpawn;
		
		private IGridEntryAttachment attachment;

		/// <summary>
		/// Reset on every SetAttachment and set only by OnEntryReachedPosition; OnEnable uses it to
		/// decide whether to skip the spawn animation.
		/// </summary>
		private bool hasReachedSpawnPosition;
		
		#endregion

		#region Properties

		public bool OnlyForFirstSpawn => onlyForFirstSpawn;
		
		#endregion
		
		#region Unity Lifecycle
		
		private void Awake()
		{
			animator.SetDefaultParameter(BoolAnimatorParameter.Create("LoopIdle", loopIdle), true);
		}
		
		private void OnEnable()
		{
			if (hasReachedSpawnPosition)
			{
				animator.SetTrigger("ForceIdle");
			}
		}

		#endregion
		
		#region Interface

		public void SetAttachment(IGridEntryAttachment attachment)
		{
			// The previous entry's listener is removed first, so an old entry reaching its
			// position cannot trigger this visualizer.
			if (this.attachment != null)
			{
				this.attachment.InteractionEventDispatcher.EntryReachedPositionSignal.RemoveListener(OnEntryReachedPosition);
			}
			
			this.attachment = attachment;

			// The attachment must be non-null, because its dispatcher is read here without a
			// check.
			this.attachment.InteractionEventDispatcher.EntryReachedPositionSignal.AddListener(OnEntryReachedPosition);

			hasReachedSpawnPosition = false;
		}

		#endregion
		
		#region Helper
		
		private void OnEntryReachedPosition()
		{
			hasReachedSpawnPosition = true;
			
			// The listener removes itself, so the spawn trigger fires at most once per attachment
			// even if the signal is dispatched again.
			attachment.InteractionEventDispatcher.EntryReachedPositionSignal.RemoveListener(OnEntryReachedPosition);
			
			animator.SetTrigger("SpawnPositionReached");
		}
		
		#endregion
	}
}
