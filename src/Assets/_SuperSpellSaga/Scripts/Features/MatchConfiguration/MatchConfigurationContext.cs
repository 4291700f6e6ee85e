/*
 * Declares an empty class with no members, state or behavior.
 */
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration {
    public class MatchConfigurationContext {
    }
}
