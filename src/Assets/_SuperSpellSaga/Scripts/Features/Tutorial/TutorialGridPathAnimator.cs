/*
 * Shows the tutorial's hint path on the local grid and replays it until told to hide. The Show and
 * Hide signal listeners live for the whole lifetime of the component. The SpellChainUpdatedSignal
 * listener exists only between ShowPath and a complete hide. Input on the local chain hides the
 * hint when a first cell is selected, and restores or removes it when the chain is locked in.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class TutorialGridPathAnimator : GridPathAnimator
    {
        [SerializeField]
        private TutorialGridPathVisualizer visualizer;

        /// <summary>
        /// Set in OnDestroy so that a later HidePath skips StopAllCoroutines and the visualizer and
        /// only touches signal listeners.
        /// </summary>
        private bool isDestroyed;
        
        private GridPathAnimationVO pathData;
        
        private void Start()
        {
            GlobalContext.GetSignal<ShowGridPathSignal>().AddListener( OnShowGridPath );
            GlobalContext.GetSignal<HideGridPathSignal>().AddListener( OnHideGridPath );
        }

        private void OnDestroy()
        {
            isDestroyed = true;
            
            GlobalContext.GetSignal<ShowGridPathSignal>().RemoveListener( OnShowGridPath );
            GlobalContext.GetSignal<HideGridPathSignal>().RemoveListener( OnHideGridPath );
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener( OnSpellChainUpdated );
        }

        /// <summary>
        /// Keeps the path for replay after an empty lock-in. Removing the listener before adding it
        /// keeps a single chain subscription across repeated calls.
        /// </summary>
        public void ShowPath( GridPathAnimationVO path )
        {
            pathData = path;
            
            StopAllCoroutines();
            StartCoroutine( LoopPath( pathData ) );
            
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener( OnSpellChainUpdated );
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener( OnSpellChainUpdated );
        }

        public void HidePath( bool completely )
        {
            if ( !isDestroyed )
            {
                StopAllCoroutines();
                
                visualizer.Hide();
            }

            if ( completely )
            {
                GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener( OnSpellChainUpdated );
            }
        }

        /// <summary>
        /// Only the local player's chain matters. Selecting the first cell (length 1) hides the
        /// hint but keeps listening. A lock-in with an empty chain replays the hint, and any other
        /// lock-in hides it for good.
        /// </summary>
        private void OnSpellChainUpdated( ISpellChain spellChain, EActionTypes actionType )
        {
            if ( !spellChain.Owner.IsLocalPlayer )
            {
                return;
            }
            
            if ( actionType is EActionTypes.Select )
            {
                if ( spellChain.ChainLength == 1 )
                {
                    HidePath( false );
                }
            }
            else if ( actionType == EActionTypes.LockIn )
            {
                if ( spellChain.ChainLength == 0 )
                {
                    ShowPath( pathData );
                }
                else
                {
                    HidePath( true );
                }
            }
        }
        
        private void OnHideGridPath()
        {
            HidePath( true );
        }

        private void OnShowGridPath( GridPathAnimationVO data )
        {
            ShowPath( data );
        }

        /// <summary>
        /// Never ends on its own; only StopAllCoroutines ends it. loopCount is 0 only on the first
        /// pass, so only that pass waits for the path's delay.
        /// </summary>
        private IEnumerator LoopPath( GridPathAnimationVO data )
        {
            int loopCount = 0;

            while ( true )
            {
                yield return AnimatePath( data, visualizer, loopCount++ );
            }
        }
    }
}
