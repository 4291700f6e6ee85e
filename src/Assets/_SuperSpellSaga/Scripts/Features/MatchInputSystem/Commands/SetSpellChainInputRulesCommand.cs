/*
 * Replaces the spell-chain rule set on the player input model; chain validity checks made
 * afterwards, such as after a grid change, use the new rules.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class SetSpellChainInputRulesCommand : ICommand<ISpellChainRuleSet>
    {
        private readonly MatchPlayerInputModel model;

        public SetSpellChainInputRulesCommand(MatchPlayerInputModel model)
        {
            this.model = model;
        }

        #region ICommand<ISpellChainRuleSet> Members

        public void Execute(ISpellChainRuleSet ruleSet)
        {
            model.SpellChainRuleSet = ruleSet;
        }

        #endregion
    }
}
