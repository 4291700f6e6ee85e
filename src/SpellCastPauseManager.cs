/*
 * Holds a coroutine that polls a casting flag once per frame. On each change, it dispatches a
 * pause request carrying the flag and an anchor object.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;

public class SpellCastPauseManager : MonoBehaviour
{
    private bool IsCastingSpell = false;

    public void Start()
    {
    }

    IEnumerator RunPauseManagement()
    {
        bool TrackedIsCastingSpell = false;
        object PauseAnchor = null;
        while (true)
        {
            if (IsCastingSpell != TrackedIsCastingSpell)
            {
                if (IsCastingSpell)
                {
                    // A fresh anchor is made only when casting begins; the following release
                    // reuses it, so a pause and its release share one object.
                    PauseAnchor = new object();
                }

                GlobalContext
                    .GetSignal<RequestMatchPauseSignal>()
                    .Dispatch(IsCastingSpell, PauseAnchor);

                TrackedIsCastingSpell = IsCastingSpell;
            }

            // Yields once per frame, so changes are seen at most a frame late.
            yield return true;
        }
    }
}
