/*
 * Picks a random emote that fits an emote context and dispatches it to be shown for the given
 * player.
 */
using _SuperSpellSaga.Scripts;
using _SuperSpellSaga.Scripts.Emotes;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Commands {
    public class ShowMatchEmoteContextCommand : ICommand<SuperSpellPlayer, EmoteDefinition.EmoteContext> {
        public void Execute(SuperSpellPlayer player, EmoteDefinition.EmoteContext emoteContext) {
            // Works on a copy, so picked emotes can be removed without touching the manager's
            // list. Each emote is tried at most once, and if none has the context nothing is
            // dispatched. Random.Range with ints excludes the upper bound, so the index stays
            // valid as the list shrinks.
            List<EmoteDefinition> emotes = new List<EmoteDefinition>(Object.FindObjectOfType<EmoteManager>().GetEmotes());
            while (emotes.Count > 0) {
                EmoteDefinition emote = emotes[Random.Range(0, emotes.Count)];
                emotes.Remove(emote);
                if (emote.HasContext(emoteContext)) {
                    GlobalContext.GetSignal<ShowMatchEmoteSignal>().Dispatch(new MatchEmoteVO(player, emote.ID));
                    return;
                }
            }
        }
    }
}
