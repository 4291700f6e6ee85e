// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "cheat".
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Applies a developer cheat to the player that the login creator keeps and answers with that
    /// player: "getCurrency" sets both currencies to 50000, "unlockHeroes" gives the player every
    /// hero of the game database that is neither a developer hero nor an NPC, at level 1;
    /// "spellPointsForActiveHero" gives each spell of the active hero 100 spell points;
    /// "unlockBossStage" gives the player the stage points the current stage asks;
    /// "resetWinCountReward" starts the win-count reward's cooldown and count again and
    /// "finishWinCountReward" makes it collectable. Other cheats are not simulated and are refused
    /// with a BackendException.
    /// </summary>
    public class CheatResponseCreator : AUserResponseCreator<BackendString>
    {
        private const int CHEAT_CURRENCY = 50000;

        private const int CHEAT_SPELL_POINTS = 100;

        public CheatResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendString request)
        {
            switch (request.value)
            {
                case CheatCodes.GetCurrency:
                    user.softCurrency = CHEAT_CURRENCY;
                    user.hardCurrency = CHEAT_CURRENCY;
                    break;

                case CheatCodes.UnlockAllHeroes:
                    foreach (var hero in GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase.GetCharacters())
                    {
                        if (hero.IsDevCharacter || hero.IsNpc || user.heroList.Exists(owned => owned.heroDefinitionId == hero.Id))
                        {
                            continue;
                        }

                        user.heroList.Add(CreateHero(hero));
                    }
                    break;

                case CheatCodes.GetSpellPointsToActiveHero:
                    NetworkParser.GetActiveHero(user.heroList).spellTree.spellSlotList.ForEach(spell => spell.spellPoints += CHEAT_SPELL_POINTS);
                    break;

                case CheatCodes.UnlockBossStage:
                    user.stagePoints = GetStage(user).Points;
                    KeepScore(user);
                    break;

                case CheatCodes.ResetWinCountReward:
                    user.winCountRewardTimePassed = 0;
                    user.winCountRewardVictoryCount = 0;
                    break;

                case CheatCodes.FinishWinCountReward:
                    user.winCountRewardTimePassed = WinCountRewardHelper.CooldownDuration;
                    user.winCountRewardVictoryCount = WinCountRewardHelper.RequiredWinCount;
                    break;

                default:
                    throw new BackendException("Cheat not simulated: " + request.value, EBackendErrorCode.Error);
            }

            return user;
        }
    }
}
