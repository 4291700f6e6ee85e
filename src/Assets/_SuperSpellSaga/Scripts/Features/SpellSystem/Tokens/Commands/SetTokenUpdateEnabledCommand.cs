/*
 * Command that turns token updates on or off per anchor object by removing the anchor from, or
 * adding it to, the model's UpdateDisabledAnchors collection.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Commands
{
    public class SetTokenUpdateEnabledCommand : ICommand<object, ObscuredBool>
    {
        private readonly TokenModel model;

        public SetTokenUpdateEnabledCommand(TokenModel model)
        {
            this.model = model;
        }

        public void Execute(object anchor, ObscuredBool update)
        {
            // True removes the anchor and false adds it; whether repeated disables stack depends
            // on that collection's type.
            if (update)
            {
                model.UpdateDisabledAnchors.Remove(anchor);
                return;
            }

            model.UpdateDisabledAnchors.Add(anchor);
        }
    }
}
