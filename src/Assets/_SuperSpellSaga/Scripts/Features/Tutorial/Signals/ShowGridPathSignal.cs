/*
 * Signal carrying a GridPathAnimationVO, which TutorialGridPathAnimator starts looping when the
 * signal is raised.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals
{
    public class ShowGridPathSignal : Signal<GridPathAnimationVO>
    {
    }
}
