/*
 * Decides the role an arena search takes and when it gives up on a human opponent and falls back
 * to a bot match. OnMatchmakingStarted loads and bumps a stored match counter.
 * OnStartConnectToServer passes that counter to the area's matchmaking definition, which either
 * forces a bot match (role NONE) or leaves room for a random draw that is 60% master.
 * ChooseMatchmakingRole reports CLIENT for the first attempts and the drawn role afterwards.
 * OnStartMatchmakingAttempt compares the inherited attempt count with a per-role threshold to
 * start the bot match.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using ObscuredPrefs = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs;
using UnityEngine;
using UnityUtilities.Extensions;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Services;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components
{
    public class ArenaMatchmakingController : AbstractMatchmakingController
    {
        /// <summary>
        /// The key string is the same as the one in DefaultMatchmakingController, so both
        /// controllers advance one shared persisted counter.
        /// </summary>
        private static ObscuredString KEY_MATCHCOUNT = "DefaultMatchmakingController_matchCount";

        private Role arenaRole;
        /// <summary>
        /// Stays 0 until OnMatchmakingStarted loads the stored count, and OnStartConnectToServer
        /// uses whatever value was last loaded.
        /// </summary>
        private ObscuredInt matchMakingCount = 0;

        protected override AbstractRoomInfo GetRoomInfo()
        {
            return GlobalContext
                .GetService<MatchmakingService>()
                .CreateRoomInfo(gameMode);
        }

        protected override void OnStartConnectToServer()
        {
            PlayerProfileVO localPlayerProfile = GlobalContext
                .GetModel<IGameState>()
                .Profile;

            var databaseModel = GlobalContext.GetModel<GameDatabaseModel>();
            AreaDefinition areaDefinition = databaseModel.Datbase.GetAreaDefinition(localPlayerProfile.AreaDefinitionId.Value);

            if (areaDefinition.Matchmaking != null && areaDefinition.Matchmaking.DoForceBotMatch(matchMakingCount))
            {
                arenaRole = Role.NONE;
                Log("OnStartConnectToServer: pick forced bot match");
            }
            else
            {
                // Range(0f, 1f) is a float draw, so about 60% of non-forced searches take the
                // master role.
                arenaRole = UnityEngine.Random.Range(0f, 1f) < 0.6f ? Role.MASTER : Role.CLIENT;
                Log("OnStartConnectToServer: Pick Role Randomly: " + arenaRole);
            }
        }

        protected override Role ChooseMatchmakingRole()
        {
            // Attempts 0 and 1 always search as client; from attempt 2 on, the drawn role is used,
            // and that role may be NONE.
            return attempt > 1 ? arenaRole : Role.CLIENT;
        }

        protected override void OnMatchmakingStarted()
        {
            attempt = 0;

            // The value before the increment is kept, so the bot-match decision sees the count of
            // earlier matches only.
            matchMakingCount = ObscuredPrefs.GetInt(KEY_MATCHCOUNT);
            ObscuredPrefs.SetInt(KEY_MATCHCOUNT, matchMakingCount + 1);
        }

        protected override void OnWaitingForPlayers()
        {
            // Players are given a random 4 to 10 seconds to arrive before the next attempt runs.
            StartCoroutine(RunMatchmakingAttempt(UnityEngine.Random.Range(4f, 10f), "OnWaitingForPlayers_Timeout"));
        }

        protected override int GetPhotonViewId()
        {
            // A fixed view ID, distinct from the 127 and 128 used by the other controllers.
            return 129;
        }

        protected override void OnStartMatchmakingAttempt()
        {
            switch (arenaRole)
            {
                case Role.MASTER:
                    // A master falls back to a bot match from attempt 2 onward.
                    if (attempt > 1)
                    {
                        //increase chances of bot match 
                        StartBotMatch();
                    }
                    break;
                case Role.CLIENT:
                    // The integer Range excludes its maximum, so the threshold is drawn fresh from
                    // 3 to 14 on every call.
                    if (attempt > UnityEngine.Random.Range(3, 15))
                    {
                        //increase chances of bot match 
                        StartBotMatch();
                    }
                    break;
                case Role.NONE:
                    // The integer Range(1, 2) can only return 1, so a forced bot search starts its
                    // bot match once attempt reaches 2.
                    if (attempt > UnityEngine.Random.Range(1, 2))
                    {
                        //increase chances of bot match 
                        StartBotMatch();
                    }
                    break;
            }
        }

        protected override void OnNoMatchmakingRoleChosen()
        {
            // When no role is chosen, another attempt is retried after half a second.
            StartCoroutine(RunMatchmakingAttempt(0.5f, "OnNoMatchmakingRoleChosen"));
        }
    }
}
