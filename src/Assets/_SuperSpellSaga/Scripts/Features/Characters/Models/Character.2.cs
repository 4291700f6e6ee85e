/*
 * Runtime model of one owned hero: its definition, id, experience, level, rarity and combat
 * rating, plus battle stats and a spell set cache that are attached after construction. Spell
 * lookups go through the cache given to SetSpellSetCache, so it must be set before
 * GetCharacterSpell or GetUnlockedSpells are called. Changing level, rarity or combat rating
 * raises IsCombatRatingDirty, and lock state and unlock progress are delegated to the injected
 * condition and resolver.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Calculation;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.UnlockSystem.Authorization;
using Assets._SuperSpellSaga.Scripts.Meta;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Models
{
    public class Character
    {
        public CharacterDefinition CharacterDefinition { get; private set; }

        private int combatRating;
        /// <summary>
        /// Setting this, even to the same value, marks the rating dirty.
        /// </summary>
        public int CombatRating
        {
            get{ return combatRating; }
            set
            {
                combatRating = value;
                IsCombatRatingDirty = true;
            }
        }

        public ObscuredString CharacterId { get; private set; }

        public ObscuredLong CharacterExperience { get; private set; }

        /// <summary>
        /// Raised by the CombatRating setter, SetLevel and SetRarity; this class never clears it,
        /// so only this public setter can.
        /// </summary>
        public bool IsCombatRatingDirty { get; set; }

        private BattleStatAttachment battleStats;
        private CompleteSpellSet completeSpellSet;
        private SpellSetCatalogCache CurrentSpellSetCache;
        private ObscuredInt level;
        private ObscuredInt rarity;
        private readonly IUnlockProgressResolver unlockProgressResolver;
        private readonly IUnlockCondition unlockCondition;
        
        /// <summary>
        /// Divisor that turns the spell-limit upgrade count into the highest unlocked spell tree
        /// index.
        /// </summary>
        private const int SPELL_UPGRADES_PER_LEVEL = 2;

        public Character(CharacterDefinition characterDefinition, ObscuredString characterId,
            ObscuredLong characterExperience, ObscuredInt level, ObscuredInt rarity, IUnlockProgressResolver unlockProgressResolver, IUnlockCondition unlockCondition)
        {
            CharacterDefinition = characterDefinition;
            CharacterId = characterId;
            CharacterExperience = characterExperience;
            this.level = level;
            this.rarity = rarity;
            this.unlockProgressResolver = unlockProgressResolver;
            this.unlockCondition = unlockCondition;
        }

        /// <summary>
        /// Resolves the spell by index from the cached complete set for this definition.
        /// </summary>
        public CharacterSpell GetCharacterSpell(int spellIndex)
        {
            return CurrentSpellSetCache.GetCompleteSpellSet(CharacterDefinition)
                .GetSpell(CharacterDefinition, spellIndex);
        }
        
        /// <summary>
        /// Returns false when the cache yields no set for this definition, leaving the out value
        /// null.
        /// </summary>
        public bool GetCompleteSpellSet(out CompleteSpellSet completeSpellSet)
        {
            completeSpellSet = CurrentSpellSetCache.GetCompleteSpellSet(CharacterDefinition);
            return completeSpellSet != null;
        }

        public ObscuredInt GetLevel()
        {
            return level;
        }
        
        /// <summary>
        /// int.Parse throws on non-numeric text, leaving the level and the dirty flag unchanged; on
        /// success the rating is marked dirty.
        /// </summary>
        public void SetLevel(ObscuredString level)
        {
            this.level = int.Parse(level);
            IsCombatRatingDirty = true;
        }

        public ObscuredInt GetRarity()
        {
            return rarity;
        }
        
        /// <summary>
        /// Same parse-then-mark-dirty rule as SetLevel.
        /// </summary>
        public void SetRarity(ObscuredString rarity)
        {
            this.rarity = int.Parse(rarity);
            IsCombatRatingDirty = true;
        }

        public BattleStatAttachment GetBattleStat()
        {
            return battleStats;
        }

        /// <summary>
        /// Refreshes the stored set from the cache when one is attached; without a cache it returns
        /// whatever set was stored before, which may be null.
        /// </summary>
        public CompleteSpellSet GetSpellSet()
        {
            if (CurrentSpellSetCache != null)
            {
                completeSpellSet = CurrentSpellSetCache.GetCompleteSpellSet(CharacterDefinition);
            }
            return completeSpellSet;
        }

        public void SetBattleStats(BattleStatAttachment battleStats)
        {
            this.battleStats = battleStats;
        }

        public void SetSpellSetCache(SpellSetCatalogCache spellSetCatalogCache)
        {
            CurrentSpellSetCache = spellSetCatalogCache;
        }
        
        /// <summary>
        /// For every spell set of the definition, collects the spells of the trees up to the
        /// unlocked index; returns an empty list when no complete set is available.
        /// </summary>
        public IList<CharacterSpell> GetUnlockedSpells()
        {
            List<CharacterSpell> unlockedSpells = new List<CharacterSpell>();
            CompleteSpellSet completeSpellSet;

            if (!GetCompleteSpellSet(out completeSpellSet))
            {
                return unlockedSpells;
            }

            for (int i = 0; i < CharacterDefinition.SpellSets.Count; i++)
            {
                // Integer division: a limit of 0 gives index 0 (tree 0 only), 1 or 2 give index 1
                // (trees 0 and 1), and 3 gives index 2 (trees 0 to 2).
                int unlockedSpellTreeIndex = (SpellLimitUpgradeResolver.Get().GetSpellLimitResult(this) + 1) / SPELL_UPGRADES_PER_LEVEL;

                for (int j = 0; j < CharacterDefinition.SpellSets[i].SpellTrees.Count; j++)
                {
                    if (j > unlockedSpellTreeIndex)
                    {
                        continue;
                    }

                    unlockedSpells.Add(completeSpellSet.GetSpell(CharacterDefinition, i, j));
                }
            }

            return unlockedSpells;
        }

        /// <summary>
        /// Builds the whole unlocked list only to count it.
        /// </summary>
        public int getAmountUnlockedSpells()
        {
            return GetUnlockedSpells().Count;
        }
        
        public void SetCharacterExperience(ObscuredLong experience)
        {
            CharacterExperience = experience;
        }

        /// <summary>
        /// Passes the global player level and this hero's level to the level calculator, which
        /// fills both out values.
        /// </summary>
        public bool IsLevelLimit(out int missingHeroFragment, out int goldCost)
        {
            return PlayerLevelCalculator.Get().isLevelLimit(PlayerLevel.Get().Level, level, out goldCost, out missingHeroFragment);
        }

        /// <summary>
        /// A hero with no unlock condition counts as locked; otherwise it stays locked until the
        /// condition is met.
        /// </summary>
        public bool CheckIsLocked()
        {
            return unlockCondition == null || !unlockCondition.MeetsCriteria();
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetUnlockProgress()
        {
            return unlockProgressResolver.ResolveProgress(CharacterDefinition.UnlockLevel);
        }

        /// <summary>
        /// Mastery one level ahead; for example, level 4 asks for the mastery of level 5.
        /// </summary>
        public ObscuredString GetNextMastery()
        {
            return CharacterDefinition.HeroExperiences.GetMasteryForLevel(GetLevel()+1);
        }

        public ObscuredString GetMasteryName()
        {
            return CharacterDefinition.HeroExperiences.GetMasteryForLevel(GetLevel());
        }
    }
}
