/*
 * Signal pairing a SuperSpellPlayer with an ObscuredInt count; it declares no members beyond its
 * generic base.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class SetCardsPerWaveSignal : Signal<SuperSpellPlayer, ObscuredInt>
    {
    }
}
