/*
 * Plays one legacy Animation clip as the result and lets the player dismiss it with a click, which
 * calls Finish.
 */
using _SuperSpellSaga.Scripts.Game.UI;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
    public class SimpleMatchResultWidget : MatchResultWidget
    {
        [SerializeField]
        ClickablePanel clickArea;

        [SerializeField]
        Animation animator;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            this.clickArea.OnClickedEvent += this.OnClicked;

            // Autoplay is off and the animation is stopped, so nothing plays before ShowResult.
            // Clicks stay disabled until the clip has run.
            this.animator.playAutomatically = false;
            this.animator.Stop();

            this.clickArea.enabled = false;
        }

        public override void ShowResult()
        {
            Debug.Log("Play result animation!");

            // Stopping earlier coroutines makes a repeated ShowResult restart the clip and the
            // click lock instead of running two timers.
            StopAllCoroutines();
            StartCoroutine(PlayAnimation());
        }

        private System.Collections.IEnumerator PlayAnimation()
        {
            this.clickArea.enabled = false;
            animator.Play();

            // Clicks unlock only after the full clip length, so the result cannot be dismissed
            // during the animation.
            yield return new WaitForSeconds(animator.clip.length);

            this.clickArea.enabled = true;
        }

        private void OnClicked()
        {
            this.Finish();
        }
    }
}
