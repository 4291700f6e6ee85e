using System.Collections.Generic;

namespace _SuperSpellSaga.Scripts.Emotes.api
{
    /// <summary>
    /// The emotes a player can play, looked up by ID, and how many a player may play in a match.
    /// </summary>
    public interface IEmoteDatabase
    {
        int MaximalEmotesPerPlayer { get; }

        List<EmoteDefinition> GetEmotes();

        /// <summary>
        /// Returns null when no emote carries the ID.
        /// </summary>
        EmoteDefinition GetEmote(long id);
    }
}
