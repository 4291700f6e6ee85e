/*
 * Waits until a token with the given definition is on a grid. The grid is the local player's, or
 * the local player's opponent's when constructed with false. Execute looks the grid up once, then
 * scans its token attachments each frame. It ends as soon as one matches. If the token is already
 * present, it ends without yielding.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForTokenTutorialStep : ITutorialStep
    {
        private readonly bool localPlayer;
        private readonly TokenDefinition tokenType;

        public WaitForTokenTutorialStep(TokenDefinition tokenType, bool localPlayer)
        {
            this.tokenType = tokenType;
            this.localPlayer = localPlayer;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            // The grid is resolved once; a grid replaced after Execute starts would not be
            // checked.
            var grid = GetGrid();

            while (!HasGridToken(grid))
            {
                yield return null;
            }
        }

        private bool HasGridToken(IGameGrid grid)
        {
            var tokenEntries = grid.GetSpecificAttachments<TokenEntryAttachment>();

            foreach (var token in tokenEntries)
            {
                // One token with the same definition as the constructor argument is enough; others
                // are skipped.
                if (token.Definition == tokenType)
                {
                    return true;
                }
            }

            return false;
        }

        private IGameGrid GetGrid()
        {
            return GlobalContext.GetModel<IGridModel>().GetGrid(GetPlayer());
        }

        private SuperSpellPlayer GetPlayer()
        {
            if (localPlayer)
            {
                return GlobalContext.GetModel<Features.Common.api.IPlayerModel>().GetLocalPlayer();
            }

            // For the other side, the opponent comes from PlayerService rather than the player
            // model.
            return GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();
        }
    }
}
