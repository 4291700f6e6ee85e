/*
 * Spell effect result that always reports success and carries a public list of grid coordinates,
 * filled in by whoever builds the result.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.SpellEffectResults
{
    public class ClearCoordinateSpellEffectResult : ISpellEffectResult
    {
        public List<GridCoordinateVO> coordinates = new List<GridCoordinateVO>();

        #region ISpellEffectResult

        public bool WasSuccessfull
        {
            get { return true; }
        }

        #endregion
    }
}
