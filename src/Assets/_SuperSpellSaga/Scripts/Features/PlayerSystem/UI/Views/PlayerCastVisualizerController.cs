/*
 * Plays a cast animation when the local player's spell chain locks in and starts with a spell
 * entry, using pooled visualizers under this transform that move toward a target anchor. Each
 * lock-in runs its own coroutine with its own visualizer, which goes back to the pool once
 * ShowCast finishes.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class PlayerCastVisualizerController : MonoBehaviour {
    [SerializeField] private CastedSpellVisualizer prefab;
    [SerializeField] private Transform targetPositionAnchor;

    private ComponentPool<CastedSpellVisualizer> pool;

    private void Start() {
      // The pool is built before the subscription, so the handler always finds it in place.
      this.pool = new ComponentPool<CastedSpellVisualizer>(transform, prefab, 5);
      GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(OnSpellChainLockedIn);
    }


    private void OnSpellChainLockedIn(ISpellChain spellChain) {
      if (spellChain.Owner.IsLocalPlayer) {
        if (spellChain.First is SpellEntryAttachment spellEntry) {
          StartCoroutine(VisualizeCast(spellEntry));
        }
      }
    }


    private IEnumerator VisualizeCast(SpellEntryAttachment spellEntry) {
      var visualizer = pool.Get();
      // Passing false keeps the visualizer's local coordinates instead of its world position when
      // reparenting.
      visualizer.transform.SetParent(transform, false);

      yield return visualizer.ShowCast(spellEntry, targetPositionAnchor.position);
      pool.Pool(visualizer);
    }


    private void OnDestroy() {
      GlobalContext.GetSignal<SpellChainLockedInSignal>().RemoveListener(OnSpellChainLockedIn);
    }
  }
}
