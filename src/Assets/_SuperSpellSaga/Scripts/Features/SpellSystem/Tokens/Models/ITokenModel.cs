/*
 * Declares read access to token entry attachments, together with their count and a flag for
 * whether tokens update.
 */
using System.Collections.Generic;

using GameUtilities.Communication.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models
{
	public interface ITokenModel : IModel
	{
        ObscuredBool UpdateTokens { get; }
        ObscuredInt TokenCount { get; }

		IEnumerable<TokenEntryAttachment> Tokens { get; }
	}
}
