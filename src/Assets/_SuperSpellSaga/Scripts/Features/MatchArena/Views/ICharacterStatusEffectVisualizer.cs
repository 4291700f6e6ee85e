namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    /// <summary>
    /// Shows one status effect on a character in the arena.
    /// </summary>
    public interface ICharacterStatusEffectVisualizer
    {
        void Activate();

        void ShowBuff();

        void ShowDebuff();

        void Deactivate();

        void Break();
    }
}
