/*
 * Plays combo text feedback when the local player's spell chain locks in. Level-up signals stamp a
 * time. Each lock-in starts a coroutine that waits briefly and skips if another feedback is
 * running or the time since the last level-up falls inside LevelUpBlockTime. Otherwise it shows
 * the combo panel matching the chain length and triggers the animator.
 */
using AdvancedInspector;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;

public class TextFeedbackPanel : MonoBehaviour
{
    public RectTransform[] ComboPanels;

	[RangeValue(0, 10)]
	[SerializeField]
	public RangeFloat LevelUpBlockTime;
	/// <summary>
	/// Non-null while a feedback is showing; a one-at-a-time guard shared by all running
	/// coroutines.
	/// </summary>
	private object feedbackLock;
    /// <summary>
    /// Starts at 0, so before any level-up Time.time itself is tested against the block range; e.g.
    /// with a range of 0 to 2, lock-ins in the first two seconds are suppressed.
    /// </summary>
    private float trackedLevelupTime;

    void Start()
    {
        GlobalContext
            .GetSignal<SpellChainLockedInSignal>()
            .AddListener(OnSpellChainLockedIn);

		GlobalContext
			.GetSignal<PlayerLeveledUpSignal>()
			.AddListener(OnPlayerLevelUp);
    }

    void OnDestroy()
    {
		GlobalContext
			.GetSignal<SpellChainLockedInSignal>()
			.RemoveListener(OnSpellChainLockedIn);

		GlobalContext
			.GetSignal<PlayerLeveledUpSignal>()
			.RemoveListener(OnPlayerLevelUp);
	}

	private void OnSpellChainLockedIn(ISpellChain spellChain)
	{
		if (spellChain.Owner.IsLocalPlayer)
		{
			StartCoroutine(RunTextFeedback(spellChain));
		}
	}

    private void OnPlayerLevelUp(PlayerLevelUpVO vo)
    {
        if (vo.Player.IsLocalPlayer)
        {
            this.trackedLevelupTime = Time.time;
        }
    }

    IEnumerator RunTextFeedback(ISpellChain spellChain)
    {
        yield return new WaitForSeconds(0.1f);
		
        if (feedbackLock != null)
            yield break;

		var timeSinceLevelup = Time.time - this.trackedLevelupTime; 

		if (timeSinceLevelup >= this.LevelUpBlockTime.min
			&& timeSinceLevelup <= this.LevelUpBlockTime.max)
		{
			yield break;
		}

        feedbackLock = new object();

		// Counts down over all panels and activates only index ChainLength - 1; e.g. a chain of 3
		// shows ComboPanels[2]. A length beyond the array activates none.
		for (int i = ComboPanels.Length; i-- > 0;)
        {
            if (ComboPanels[i] != null)
            {
                ComboPanels[i].gameObject.SetActive(i == spellChain.ChainLength - 1);
            }
        }

        var animator = GetComponent<Animator>();
        animator.SetInteger("Combo", spellChain.ChainLength);
        animator.SetTrigger("Show");

        // The lock is held for a second, so lock-ins in that window are dropped, not queued.
        yield return new WaitForSeconds(1f);
        feedbackLock = null;
    }
}
