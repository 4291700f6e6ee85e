/*
 * Holds a profile's linked external account identifiers as settable strings, each null until
 * assigned.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    public class UserAccount
    {
        public UserAccount()
        {

        }

        public string FacebookEmail { get; set; }
        public string GameCenterId { get; set; }
        public string GoogleId { get; set; }
    }
}
