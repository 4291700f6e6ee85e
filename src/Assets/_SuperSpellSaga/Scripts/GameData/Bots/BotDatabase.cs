/*
 * Asset listing arena bot definitions and fallback names, with lookup of a bot by id.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.GameData.Bots
{
    [CreateAssetMenu(fileName = "BotDatabase", menuName = "SuperSpellSaga/BotDatabase", order = 1)]
    public class BotDatabase : ScriptableObject
    {
        public List<BotDefinition> ArenaBots;
        public List<ObscuredString> ArenaBotFallbackNames;

        public BotDefinition GetArenaBot(ObscuredLong id)
        {
            // Linear search that returns the first bot with a matching id, or null when none
            // matches.
            return ArenaBots.Find(bot => bot.Id == id);
        }
    }
}
