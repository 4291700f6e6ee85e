/*
 * Model service over TokenModel that answers whether a given token attachment is still registered
 * in the model's Tokens list.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Services
{
    public class TokenService : AModelService<TokenModel, ITokenModel>
    {
        public TokenService( TokenModel model )
            : base( model )
        {
        }

        /// <summary>
        /// Linear search of the list; a token removed from the list reports false even if the
        /// object still exists.
        /// </summary>
        public ObscuredBool IsTokenAlive( TokenEntryAttachment token )
        {
            return model.Tokens.Contains( token );
        }
    }
}
