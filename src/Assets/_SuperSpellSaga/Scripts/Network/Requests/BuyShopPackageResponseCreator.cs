// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/buypackage".
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Sells a shop package of any area for its cost in hard currency, taken from the player that
    /// the login creator keeps, and grants the package's currency, spell point and rune rewards. A
    /// player who cannot pay is refused with a BackendException.
    /// </summary>
    public class BuyShopPackageResponseCreator : AUserResponseCreator<BackendGenericValue<int>>
    {
        public BuyShopPackageResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericValue<int> request)
        {
            ShopPackageDefinition package = FindShopPackage(request.value);

            if (user.hardCurrency < package.CostAsInt)
            {
                throw new BackendException("Not enough hard currency for shop package " + request.value, EBackendErrorCode.Error);
            }

            user.hardCurrency -= package.CostAsInt;

            return GrantRewards(user, package.Reward);
        }

        /// <summary>
        /// Adds the reward's currencies, spell points and runes to the player and answers them as the
        /// reward result; shared with the in-app purchase and quest speed-up creators.
        /// </summary>
        internal static BackendRewardResult GrantRewards(BackendUser user, RewardDefinition reward)
        {
            var rewardResult = new BackendRewardResult
            {
                user = user,
                heroDefinitionIdToRunesList = new List<IntPair>(),
                spellSlotRewardsList = new List<BackendSpellSlotReward>()
            };
            foreach (RewardPair rewardPair in reward.RewardList)
            {
                // Adding 1 makes MaxValue reachable, as in the match reward creator.
                int value = (int)UnityEngine.Random.Range(rewardPair.MinValue, rewardPair.MaxValue + 1);

                if (rewardPair.RewardType == ERewardType.SOFT_CURRENCY)
                {
                    user.softCurrency += value;
                    rewardResult.softCurrency += value;
                }
                else if (rewardPair.RewardType == ERewardType.HARD_CURRENCY)
                {
                    user.hardCurrency += value;
                    rewardResult.hardCurrency += value;
                }
                else if (rewardPair.RewardType == ERewardType.SPELL_POINTS)
                {
                    GrantSpellPoints(user, rewardResult, rewardPair.DefinedReward, value);
                }
                else if (rewardPair.RewardType == ERewardType.HERO_RUNES)
                {
                    GrantRunes(user, rewardResult, (CharacterDefinition)rewardPair.DefinedReward, value);
                }
            }

            return rewardResult;
        }

        /// <summary>
        /// The points go to the active hero's spell of the pair's spell definition; a locked spell is
        /// unlocked at its start level.
        /// </summary>
        private static void GrantSpellPoints(BackendUser user, BackendRewardResult rewardResult, ADefinition spell, int value)
        {
            BackendCharacter hero = NetworkParser.GetActiveHero(user.heroList);
            CharacterDefinition heroDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase.GetCharacter(hero.heroDefinitionId);
            foreach (SpellTreeSpell treeSpell in heroDefinition.SpellTree.Spells)
            {
                if (treeSpell.Spell == spell)
                {
                    BackendSpell backendSpell = hero.spellTree.spellSlotList.Find(slot => slot.spellSlotDefinitionId == treeSpell.Id);
                    backendSpell.spellPoints += value;
                    if (backendSpell.level == 0)
                    {
                        backendSpell.level = treeSpell.Spell.StartLevel;
                    }
                    rewardResult.spellSlotRewardsList.Add(new BackendSpellSlotReward { heroId = hero.id, spellSlotDefinitionId = treeSpell.Id, spellPoints = value });
                }
            }
        }

        /// <summary>
        /// A hero the player lacks joins locked; once the runes reach his unlock price he is unlocked.
        /// </summary>
        private static void GrantRunes(BackendUser user, BackendRewardResult rewardResult, CharacterDefinition heroDefinition, int value)
        {
            BackendCharacter hero = user.heroList.Find(character => character.heroDefinitionId == heroDefinition.Id);
            if (hero == null)
            {
                hero = GetUserDataResponseCreator.CreateHero(heroDefinition);
                hero.level = 0;
                user.heroList.Add(hero);
            }
            hero.runes += value;
            if (hero.level == 0 && hero.runes >= heroDefinition.RunesToUnlock)
            {
                hero.level = 1;
            }
            rewardResult.heroDefinitionIdToRunesList.Add(new IntPair { valueOne = heroDefinition.Id, valueTwo = value });
        }

        private static ShopPackageDefinition FindShopPackage(int id)
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            for (AreaDefinition area = gameDatabase.FirstArea; area != null; area = area.NextArea)
            {
                var package = area.ShopPackages.Find(shopPackage => shopPackage.Id == id);
                if (package != null)
                {
                    return package;
                }
            }

            throw new BackendException("Unknown shop package " + id, EBackendErrorCode.Error);
        }
    }
}
