// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "spelltree/upgradespell".
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Upgrades a hero's spell (hero id, spell id) as the client does, through the game's own spell
    /// and hero rules: the spell's points pay the cost and it gains a level, the hero gains the
    /// cost's xp and the player pays its soft currency. A spell without a next level, or one whose
    /// spell points or the player's soft currency can't pay the cost, is refused with a
    /// BackendException.
    /// </summary>
    public class UpgradeSpellResponseCreator : AUserResponseCreator<BackendGenericPair<string, string>>
    {
        public UpgradeSpellResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericPair<string, string> request)
        {
            BackendCharacter hero = FindHero(user, request.valueOne);
            Character character = NetworkParser.ParseBackendCharacter(hero);
            SpellVO spell = character.SpellTree.GetSpell(request.valueTwo);
            if (spell == null || !spell.HasEnoughSpellPointsForUpgrade() || user.softCurrency < spell.GetUpgradeCost().SoftCurrency)
            {
                throw new BackendException("Spell " + request.valueTwo + " cannot be upgraded", EBackendErrorCode.Error);
            }

            SpellUpgradeCost cost = spell.GetUpgradeCost();
            spell.UpgradeSpell();
            character.AddXp(cost.XpForHero);

            user.softCurrency -= cost.SoftCurrency;
            hero.level = character.Level;
            hero.xp = character.Xp;
            hero.keys = character.Keys;
            hero.spellTree.spellSlotList = NetworkParser.ParseSpellTree(character.SpellTree).spellSlotList;
            return user;
        }
    }
}
