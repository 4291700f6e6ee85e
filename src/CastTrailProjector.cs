/*
 * Draws the local player's spell chain as a line across the grid while the chain is being built.
 * It listens from Start until OnDestroy for chain updates, lock-ins, lock-in failures and match
 * end. Updates redraw the line through each chained cell's world position, and the other three
 * signals hide it.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class CastTrailProjector : MonoBehaviour
{
    [SerializeField] public LineRenderer lineRenderer;

    /// <summary>
    /// Mana type the line is currently coloured for; the colour is reset only when the first
    /// entry's mana type differs from it.
    /// </summary>
    private ManaDefinition trailManaType;

    #region UnityCallbacks

    private void Start()
    {
        // Each listener added here has a matching removal in OnDestroy, so a destroyed projector
        // is not called back.
        GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
        GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(OnSpellChainLockedIn);
        GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(OnSpellChainLockInFailed);
        GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
    }

    private void OnDestroy()
    {
        GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
        GlobalContext.GetSignal<SpellChainLockedInSignal>().RemoveListener(OnSpellChainLockedIn);
        GlobalContext.GetSignal<SpellChainLockInFailedSignal>().RemoveListener(OnSpellChainLockInFailed);
        GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
    }

    #endregion

    #region Methods
    
    private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes spellChainActionType)
    {
        // Chains belonging to the opponent are ignored, so only the local player's trail is drawn.
        if (spellChain.Owner.IsLocalPlayer)
        {
            // An emptied chain hides the line instead of leaving the old path visible.
            if (spellChain.ChainLength == 0)
            {
                HideTrail();
            }
            else
            {
                // The first chained entry decides the colour of the whole line.
                if (trailManaType != spellChain.First.Attachment.ManaType)
                {
                    trailManaType = spellChain.First.Attachment.ManaType;
                    lineRenderer.startColor =  lineRenderer.endColor = trailManaType.TrailColor;
                }
                
                lineRenderer.enabled = true;
                // The point count follows ChainLength, and each point is then set from the
                // matching entry; a three-cell chain fills points 0 to 2.
                lineRenderer.positionCount = spellChain.ChainLength;
                
                // The owner's grid converts cell coordinates into world positions.
                var grid = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(spellChain.Owner); 
                for (var i = 0; i < spellChain.Entries.Count; i++)
                {
                    var entry = spellChain.Entries[i];
                    lineRenderer.SetPosition(i, grid.GetWorldPosition(entry.Coordinates));
                }
            }
        }
    }

    private void OnSpellChainLockInFailed(ISpellChain spellChain)
    {
        if (spellChain.Owner.IsLocalPlayer)
        {
            HideTrail();
        }
    }

    private void OnSpellChainLockedIn(ISpellChain spellChain)
    {
        if (spellChain.Owner.IsLocalPlayer)
        {
            HideTrail();
        }
    }

    private void HideTrail()
    {
        lineRenderer.enabled = false;
    }

    /// <summary>
    /// Hides the trail at match end, whoever the chain belonged to.
    /// </summary>
    private void OnMatchFinished(MatchResultVO result)
    {
        HideTrail();
    }

    #endregion
}
