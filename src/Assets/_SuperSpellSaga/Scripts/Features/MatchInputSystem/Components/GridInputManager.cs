/*
 * Turns EasyTouch gestures into selection calls on the local player's grid. Start caches the grid
 * visualizer and input model and listens for match start and finish. Touch handlers are hooked
 * only when the match starts, and unhooked when it finishes or the component is destroyed. A touch
 * start on a cell sends a down, or a double down when it comes within maxDoubleClickDuration of
 * the last recorded down. A swipe onto a different cell sends another down only while input is
 * running. Touch up ends the selection and clears the focused cell.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

using GameUtilities.Communication.Registries.impl;

using HedgehogTeam.EasyTouch;

using UnityEngine;

using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Components
{
    public class GridInputManager : MonoBehaviour
    {
        /// <summary>
        /// Time of the last single down; a double down does not update it, so a further tap is
        /// still measured from that earlier down.
        /// </summary>
        private float lastPointerDownTime;

        [SerializeField]
        private GridSelectionManager selectionManager;

        /// <summary>
        /// Cell currently under the finger; null before any touch, after touch up, or when a touch
        /// start lands off the grid.
        /// </summary>
        private GridCoordinateVO currentFocusCoordinate;
        private GridVisualizer gridVisualizer;
        private IMatchPlayerInputModel inputModel;

        /// <summary>
        /// Window in seconds, inclusive, in which a second tap counts as a double down.
        /// </summary>
        [SerializeField]
        private float maxDoubleClickDuration = .2f;


        private void Start()
        {
            var localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(localPlayer);

            inputModel = GlobalContext.GetModel<IMatchPlayerInputModel>();
            GlobalContext.GetSignal<StartMatchSignal>().AddListener(OnMatchStarted);
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
        }

        private void OnMatchFinished(MatchResultVO result)
        {
            UnregisterFromEasyTouch();
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<StartMatchSignal>().RemoveListener(OnMatchStarted);
            UnregisterFromEasyTouch();
        }
       
        private void RegisterAtEasyTouch()
        {
            EasyTouch.SetUICompatibily(true);
            EasyTouch.SetEnableUIDetection(true);
            EasyTouch.SetAutoUpdateUI(false);
            EasyTouch.SetEnableAutoSelect(false); 
            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchUp += On_TouchUp;
            EasyTouch.On_Swipe += On_Swipe;
        }

        /// <summary>
        /// Removing handlers that are not attached does nothing in C#, so calling this on match
        /// finish and again on destroy is harmless.
        /// </summary>
        private void UnregisterFromEasyTouch()
        {
            EasyTouch.On_TouchStart -= On_TouchStart;
            EasyTouch.On_TouchUp -= On_TouchUp;
            EasyTouch.On_Swipe -= On_Swipe;
        }

        private void OnMatchStarted()
        {
            RegisterAtEasyTouch();
        }

        private void On_TouchStart(Gesture gesture)
        {
            // The out parameter overwrites the focus even on a miss, so a touch starting off the
            // grid leaves the focus null.
            if (GetCoordinate(gesture, out currentFocusCoordinate))
            {
                // Example: last down at 10.00 and a tap at 10.15 gives 0.15 ≤ 0.2, so a double
                // down is sent and the stored time stays 10.00. A tap at 10.30 gives 0.30, which
                // sends a down and stores 10.30.
                float lastClickSpan = Time.time - lastPointerDownTime;
                if (lastClickSpan <= maxDoubleClickDuration)
                {
                    selectionManager.UserActionDoubleDown(currentFocusCoordinate);
                }
                else
                {
                    lastPointerDownTime = Time.time;
                    selectionManager.UserActionDown(currentFocusCoordinate);
                }
            }
        }
        
        private void On_Swipe(Gesture gesture)
        {
            GridCoordinateVO coordinate;
            if (GetCoordinate(gesture, out coordinate))
            {
                // A down is sent only on entering a different cell (or when there was no focus),
                // so moving within one cell sends nothing. The focus is updated even while input
                // is not running.
                if (currentFocusCoordinate == null || !coordinate.Equals(currentFocusCoordinate))
                {
                    if (inputModel.IsInputRunning)
                    {
                        selectionManager.UserActionDown(coordinate);
                    }
                }
                currentFocusCoordinate = coordinate;
            }
        }

        private bool GetCoordinate(Gesture gesture, out GridCoordinateVO coordinate)
        {
            Vector3 touchPoint = gesture.GetTouchToWorldPoint(gesture.position);
            // The depth is zeroed so the visualizer looks up the cell in the grid's plane.
            touchPoint.z = 0;
            coordinate = gridVisualizer.GetCoordinate(touchPoint);

            // A null coordinate means the point is off the grid, and callers then do nothing.
            return coordinate != null;
        }

        private void On_TouchUp(Gesture gesture)
        {
            // Up is always sent, even when the touch started off the grid.
            selectionManager.UserActionUp();
            currentFocusCoordinate = null;
        }
    }
}
