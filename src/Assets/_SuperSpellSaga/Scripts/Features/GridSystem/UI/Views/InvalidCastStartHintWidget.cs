/*
 * Shows a hint marker at the grid cell where the local player started an invalid cast, and hides
 * it when that input ends or the match finishes. The visualizer subscribes to three global signals
 * in Start and unsubscribes from them in OnDestroy. On an invalid cast it looks up the local
 * player's grid, converts the cell to a world position and passes it to the widget. A flag records
 * whether the hint was raised by an invalid cast, so input-finished hides it only in that case,
 * while match-finished always hides it.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class InvalidCastStartHintWidget :
    MonoBehaviour
{
    /// <summary>
    /// "Show" is played directly as a state, while "Hide" is fired as a trigger.
    /// </summary>
    private static readonly int ShowState = Animator.StringToHash("Show");
    private static readonly int HideTrigger = Animator.StringToHash("Hide");

    [SerializeField]
    private Animator animator;

    public void Show(Vector3 position)
    {
        transform.position = position;
        // Clears a Hide trigger still pending from an earlier cast, so it cannot close the hint
        // that is being shown now.
        animator.ResetTrigger(HideTrigger);
        // Layer 0 at normalized time 0 restarts the show animation from its beginning, even if it
        // is already playing.
        animator.Play(ShowState, 0, 0f);
    }

    public void Hide()
    {
        animator.SetTrigger(HideTrigger);
    }
}

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class InvalidCastStartVisualizer :
        MonoBehaviour
    {
        [SerializeField]
        private InvalidCastStartHintWidget hintWidget;

        private bool invalidCastOngoing;

        private void Start()
        {
            GlobalContext.GetSignal<InvalidCastStartSignal>().AddListener(OnInvalidCastStart);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().AddListener(OnInputFinished);
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<InvalidCastStartSignal>().RemoveListener(OnInvalidCastStart);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().RemoveListener(OnInputFinished);
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
        }

        private void OnInputFinished()
        {
            if (invalidCastOngoing)
            {
                invalidCastOngoing = false;
                hintWidget.Hide();
            }
        }

        private void OnInvalidCastStart(GridCoordinateVO coordinate)
        {
            invalidCastOngoing = true;

            var player = GlobalContext.GetService<PlayerService>().GetLocalPlayer();
            var gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(player);
            var widgetPosition = gridVisualizer.GetWorldPosition(coordinate);
            // Flattens the position onto the z = 0 plane, whatever depth the grid cell has.
            widgetPosition.z = 0f;
            hintWidget.Show(widgetPosition);
        }

        private void OnMatchFinished(MatchResultVO result)
        {
            hintWidget.Hide();
        }
    }
}
