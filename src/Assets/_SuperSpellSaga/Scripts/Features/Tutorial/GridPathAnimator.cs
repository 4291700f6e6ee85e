/*
 * Moves a visualizer along a list of grid cells on the local player's grid, one segment at a time.
 * Between moves it yields to the visualizer's OnStart, OnCoordinateReached and OnEnd coroutines.
 * AnimatePath stops any run still in progress, copies the path into a reused list and starts
 * MoveAlongPath. It returns the Coroutine so callers can yield until the pass ends. The visualizer
 * is re-parented under visualsContainer, and only the container is moved, so the visuals follow
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.UI.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class GridPathAnimator : MonoBehaviour
    {
        [SerializeField]
        private AnimationCurve moveCurve;

        [SerializeField]
        private Transform visualsContainer;
        
        private Coroutine runningCoroutine;
        
        /// <summary>
        /// Reused across calls and iterated by the running MoveAlongPath, which is why AnimatePath
        /// stops that coroutine before clearing the list.
        /// </summary>
        private readonly List<GridCoordinateVO> coordinateList = new List<GridCoordinateVO>();

        private IGameGrid grid => GlobalContext.GetService<GridService>().GetLocalPlayerGrid();

        public Coroutine AnimatePath( GridPathAnimationVO animationData, IGridPathVisualizer visuals, int loopCount )
        {
            if ( runningCoroutine != null )
            {
                StopCoroutine( runningCoroutine );
            }

            coordinateList.Clear();
            coordinateList.AddRange( animationData.Coordinates );

            if ( coordinateList.Count > 0 )
            {
                visuals.transform.SetParent( visualsContainer.transform, false );
                visuals.transform.gameObject.SetSortingLayerInHierarchy( "Tutorial", true );
                
                // The start delay applies only when loopCount is 0, so later passes from a looping
                // caller start at once.
                runningCoroutine = StartCoroutine( MoveAlongPath( coordinateList, animationData.Duration, visuals, loopCount == 0 ? animationData.Delay : 0 ) );
            }
            else
            {
                // An empty path still returns a Coroutine that ends at once, so callers can always
                // yield the result.
                runningCoroutine = StartCoroutine( EmptyCoroutine() );
            }

            return runningCoroutine;
        }

        private IEnumerator EmptyCoroutine()
        {
            yield break;
        }
        
        private IEnumerator MoveAlongPath( IList<GridCoordinateVO> coordinates, float duration, IGridPathVisualizer visuals, float delay )
        {
            if ( delay > 0 )
            {
                yield return new WaitForSeconds( delay );
            }
            
            GridCoordinateVO startCoordinate = coordinates[ 0 ];
            GridCoordinateVO lastCoordinate = startCoordinate;
            int totalDistance = 0;

            foreach ( GridCoordinateVO coordinate in coordinates )
            {
                totalDistance += Mathf.Abs( coordinate.X - lastCoordinate.X );
                totalDistance += Mathf.Abs( coordinate.Y - lastCoordinate.Y );

                lastCoordinate = coordinate;
            }
            
            // Every segment gets the same time: duration divided by the summed cell distance. With
            // adjacent cells, four cells over 1.5 s give distance 3 and 0.5 s per move.
            float timePerStep = duration / totalDistance;

            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            GridVisualizer gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid( localPlayer );

            // Snaps to the first cell before any hook runs.
            visualsContainer.position = gridVisualizer.GetWorldPosition( startCoordinate );

            yield return visuals.OnStart();
            
            yield return visuals.OnCoordinateReached();

            for ( int i = 1; i < coordinates.Count; i++ )
            {
                GridCoordinateVO coordinate = coordinates[ i ];
                // Each segment starts from wherever the container currently is, not from the
                // previous cell's exact world position.
                Vector3 startPosition = visualsContainer.position;
                Vector3 targetPosition = gridVisualizer.GetWorldPosition( coordinate );

                float currentDuration = 0;

                while ( currentDuration < timePerStep )
                {
                    float progress = currentDuration / timePerStep;

                    visualsContainer.transform.position = Vector3.Lerp( startPosition, targetPosition, moveCurve.Evaluate( progress ) );
                    
                    currentDuration += Time.deltaTime;
                    
                    yield return null;
                }
                
                yield return visuals.OnCoordinateReached();
            }
            
            yield return visuals.OnEnd();

            // Cleared on normal completion, so the next AnimatePath has nothing to stop.
            runningCoroutine = null;
        }
    }
}
