/*
 * Binds ShowMatchEmoteContextSignal to a ShowMatchEmoteContextCommand through the binder; a single
 * command instance is created for the binding.
 */
using _SuperSpellSaga.Scripts.Emotes;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Config {
    public class MatchEmotesConfig : IConfigEntry {
        public void Bind(IBinder binder) {
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<ShowMatchEmoteContextSignal>(), new ShowMatchEmoteContextCommand());
        }
    }
}
