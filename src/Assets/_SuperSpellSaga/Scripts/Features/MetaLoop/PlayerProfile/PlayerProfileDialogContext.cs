/*
 * Carries the profile that a PlayerProfileDialog should display; without such a context, the
 * dialog falls back to the local player's profile.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile
{
    public class PlayerProfileDialogContext : IDialogContext
    {
        public PlayerProfileVO PlayerProfile;

        public PlayerProfileDialogContext(PlayerProfileVO playerProfile)
        {
            PlayerProfile = playerProfile;
        }
    }
}
