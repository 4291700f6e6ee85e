/*
 * Provides two shared result objects, one successful and one failed. The private constructor means
 * no other instances can be made, so results can be compared by reference.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.SpellEffectResults
{
    public class DefaultSpellEffectResult : ISpellEffectResult
    {
        public static readonly ISpellEffectResult Success = new DefaultSpellEffectResult(true);
        public static readonly ISpellEffectResult Failure = new DefaultSpellEffectResult(false);

        #region ISpellEffectResult

        private DefaultSpellEffectResult(bool wasSuccessfull)
        {
            WasSuccessfull = wasSuccessfull;
        }

        public bool WasSuccessfull { get; private set; }

        #endregion
    }
}
