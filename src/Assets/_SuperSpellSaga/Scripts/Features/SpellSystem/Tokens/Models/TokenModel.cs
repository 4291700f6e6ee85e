/*
 * Shared model of live token attachments and of the anchors that currently block token updates.
 * TokenService reads Tokens to check liveness, and ITokenModel exposes Tokens only as an
 * enumeration.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets.GameToolBox.Collections.Filtering;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models
{
    public class TokenModel : ITokenModel, IModel
    {
        /// <summary>
        /// A set, so adding the same anchor twice still counts once, and one removal clears it.
        /// </summary>
        public readonly HashSet<object> UpdateDisabledAnchors;
        public readonly List<TokenEntryAttachment> Tokens;
        
        public TokenModel( )
        {
            this.UpdateDisabledAnchors = new HashSet<object>( );
            this.Tokens = new List<TokenEntryAttachment>( );
        }

        public ObscuredBool UpdateTokens
        {
            // True only while no anchor is registered; one blocking anchor disables updates for
            // all tokens.
            get { return ( ObscuredBool )( this.UpdateDisabledAnchors.Count == 0 ); }
        }

        public ObscuredInt TokenCount
        {
            get { return this.Tokens.Count; }
        }

        /// <summary>
        /// Explicit implementation, so ITokenModel callers get an IEnumerable and cannot add or
        /// remove tokens through the interface.
        /// </summary>
        IEnumerable<TokenEntryAttachment> ITokenModel.Tokens
        {
            get { return Tokens; }
        }
    }
}
