/*
 * Config entry whose Bind registers nothing, so including it binds no services, models or
 * commands.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class MatchTutorialConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
        }
    }
}
