/*
 * Wraps an Animator so callers only have to toggle its IsCasting bool.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class MatchCastPanelAnimator : MonoBehaviour {
    [SerializeField] private Animator animator;

    public void SetIsCasting(bool isCasting) {
      this.animator.SetBool("IsCasting", isCasting);
    }

  }
}
