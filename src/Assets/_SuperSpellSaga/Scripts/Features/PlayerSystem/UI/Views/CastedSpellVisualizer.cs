/*
 * Coroutine view that shows a spell's icon and moves it to a given world position. It starts from
 * the spell entry's grid cell, found through the grid projector for the grid's owner, and eases
 * along an AnimationCurve.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views
{
    public class CastedSpellVisualizer : MonoBehaviour
    {
        [SerializeField]
        private Image spellIcon;

        [SerializeField]
        private AnimationCurve moveCurve;

        public IEnumerator ShowCast(SpellEntryAttachment spellEntry, Vector3 targetPosition)
        {
            spellIcon.sprite = spellEntry.Spell.SpellDefinition.Visuals.Icon;

            var gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(spellEntry.GridEntry.Grid.Owner);
            var startPosition = gridVisualizer.GetWorldPosition(spellEntry.GridEntry.Coordinates);

            // The duration is the time of the curve's last key. For example, a final key at 0.5
            // makes the move take about half a second.
            var duration = moveCurve[moveCurve.length - 1].time;
            transform.position = startPosition;
            var currentDuration = 0f;
            while(currentDuration <= duration)
            {
                var progress = moveCurve.Evaluate(currentDuration / duration);
                transform.position = Vector3.Lerp(startPosition, targetPosition, progress);

                currentDuration += Time.deltaTime;
                yield return null;
            }
            // Snaps to the target because the last loop frame can evaluate the curve short of the
            // end.
            transform.position = targetPosition;
        }
    }
}
