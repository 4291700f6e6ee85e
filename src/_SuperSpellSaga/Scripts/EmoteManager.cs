/*
 * Plays emote animations at the local and opposing player's anchors and mirrors them to other
 * clients over Photon. A local request arrives on RequestMatchEmoteSignal and is re-sent as
 * ShowMatchEmoteSignal for the local player. ShowEmote then starts the emote here and sends the
 * same StartEmote call by RPC to the other clients. For each player, a PlayerEmoteVO keeps one
 * reusable instance per emote id, the instance currently shown, and a count that caps how many
 * emotes a remote player can show. Start must run before any emote is shown, because it creates
 * the player table and loads the emote database.
 */
using _SuperSpellSaga.Scripts.Features.Emotes;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.UI;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using ClassExtensions.Extensions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;

namespace _SuperSpellSaga.Scripts {

    public class EmoteManager : MonoBehaviour {

        [SerializeField]
        private Transform localPlayerAnchor;

        [SerializeField]
        private Transform opponentPlayerAnchor;

        [SerializeField]
        private EmoteSelectionPanel emoteSelectionPanel;

        private Dictionary<PlayerId, PlayerEmoteVO> playerEmotes;

        private _SuperSpellSaga.Scripts.Emotes.api.IEmoteDatabase emoteDatabase;
        
        private PhotonView photonView;

        /// <summary>
        /// Per-player emote state. EmotePlayable is the instance currently or last shown, and
        /// Emotes caches instances by emote id.
        /// </summary>
        private class PlayerEmoteVO {
            public int PlayedEmoteCount;
            public bool IsPlaying;
            public PlayableComponent EmotePlayable;
            public readonly Dictionary<long, PlayableComponent> Emotes;

            public PlayerEmoteVO() {
                PlayedEmoteCount = 0; 
                IsPlaying = false;
                Emotes = new Dictionary<long, PlayableComponent>();
            }

            /// <summary>
            /// Hooked to the playable's finished signal while it plays, so finishing clears the
            /// playing state and hides the instance.
            /// </summary>
            public void OnEmotePlayableFinished() {
                IsPlaying = false;
                HideEmote();
            }

            /// <summary>
            /// Removing the listener here keeps a reused instance from collecting an extra listener
            /// on every play.
            /// </summary>
            public void HideEmote() {
                EmotePlayable.gameObject.SetActive(false);
                EmotePlayable.OnPlayingFinishedSignal.RemoveListener(OnEmotePlayableFinished);
            }
        }

        private void Start() {
            // Photon delivers an RPC to the view with the same id on each client, so every client
            // needs a view numbered 130 here. One is added to this object when none is found.
            photonView = PhotonView.Find(130);

			if (photonView == null) {
                photonView = gameObject.AddComponent<PhotonView>();
                photonView.viewID = 130;
            }
            emoteDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase.EmoteDatabase;
            emoteSelectionPanel.SetEmotes(emoteDatabase.GetEmotes());
            playerEmotes = new Dictionary<PlayerId, PlayerEmoteVO>();
		}

		private void OnEnable() {
			GlobalContext.GetSignal<RequestMatchEmoteSignal>().AddListener(OnPlayerRequestsEmote);
            GlobalContext.GetSignal<ShowMatchEmoteSignal>().AddListener(OnShowEmote);
        }

		private void OnDestroy() {
            GlobalContext.GetSignal<RequestMatchEmoteSignal>().RemoveListener(OnPlayerRequestsEmote);
            GlobalContext.GetSignal<ShowMatchEmoteSignal>().RemoveListener(OnShowEmote);

            // Destroys every instance StartEmote created. The null check skips instances that were
            // already destroyed elsewhere.
            foreach (PlayerEmoteVO vo in playerEmotes.Values) {
                foreach (PlayableComponent component in vo.Emotes.Values) {
                    if (component != null) {
                        Destroy(component.gameObject);
                    }
                }
            }
            playerEmotes.Clear();
        }

        /// <summary>
        /// Returns false and sends nothing for an id the database does not know. Otherwise the
        /// emote starts here and, when online, on the other clients, and the method returns true
        /// even if StartEmote then declines to play it.
        /// </summary>
        public bool ShowEmote(SuperSpellPlayer player, long emoteId) {
            _SuperSpellSaga.Scripts.Emotes.EmoteDefinition emote = emoteDatabase.GetEmote(emoteId);
            if (emote != null) {
                StartEmote(player.PlayerId, emoteId);
                SendRPC(player.PlayerId, emoteId);
                return true;
            }
            return false;
        }

        public IEnumerable<_SuperSpellSaga.Scripts.Emotes.EmoteDefinition> GetEmotes() {
            return emoteDatabase.GetEmotes();
        }

		/// <summary>
		/// Entry point both for local calls and for the RPC from other clients, so its parameter
		/// list must stay in step with the arguments SendRPC passes.
		/// </summary>
		[PunRPC]
		public void StartEmote(PlayerId playerId, long emoteId) {
            PlayerEmoteVO playerEmote = playerEmotes.GetOrAdd(playerId);
            bool isLocal = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer().PlayerId.Equals(playerId);
            // Only remote players are capped. With MaximalEmotesPerPlayer at 3, a remote player's
            // fourth emote is ignored, while the local player is never limited. The count covers
            // the whole life of this manager.
            if (!isLocal && playerEmote.PlayedEmoteCount >= emoteDatabase.MaximalEmotesPerPlayer) {
                return;
            }

            _SuperSpellSaga.Scripts.Emotes.EmoteDefinition emote = null;
            // The definition is looked up only for an id with no cached instance. The
            // instantiation branch below therefore always has a non-null emote, because an
            // uncached id without a prefab has already returned here.
            if (!playerEmote.Emotes.ContainsKey(emoteId)) {
                emote = emoteDatabase.GetEmote(emoteId);
                if (emote == null || emote.EmotePrefab == null) {
                    return;
                }
            }

            // make sure previous emote is hidden
            if (playerEmote.IsPlaying) {
                playerEmote.HideEmote();
            }

            playerEmote.IsPlaying = true;
            playerEmote.PlayedEmoteCount++;

            // TryGetValue writes the cached instance straight into EmotePlayable. On a miss, the
            // new instance is parented under the local or opponent anchor, keeping its local
            // transform, and cached for later plays.
            if (!playerEmote.Emotes.TryGetValue(emoteId, out playerEmote.EmotePlayable)) {
                playerEmote.EmotePlayable = Instantiate(emote.EmotePrefab);
                playerEmote.EmotePlayable.transform.SetParent(isLocal ? localPlayerAnchor : opponentPlayerAnchor, false);
                playerEmote.Emotes.Add(emoteId, playerEmote.EmotePlayable);
            }
            playerEmote.EmotePlayable.gameObject.SetActive(true);
            playerEmote.EmotePlayable.OnPlayingFinishedSignal.AddListener(playerEmote.OnEmotePlayableFinished);
            playerEmote.EmotePlayable.Play();
        }

        private void SendRPC(PlayerId playerId, long emoteId) {
			// RPCs go out only in online mode while connected and in a room; otherwise the emote
			// shows on this client alone.
			if (!PhotonNetwork.offlineMode) {
				if (PhotonNetwork.connectedAndReady && PhotonNetwork.inRoom) {
					// PhotonTargets.Others leaves out this client, which already started the emote
					// in ShowEmote. The method name string must match the [PunRPC] method.
					photonView.RPC("StartEmote", PhotonTargets.Others, playerId, emoteId);
				}
			}
		}

		private void OnShowEmote(MatchEmoteVO vo) {
			ShowEmote(vo.Player, vo.EmoteId);
		}

		/// <summary>
		/// Local requests carry only an emote id. The local player is attached here, so the emote
		/// follows the same ShowMatchEmoteSignal path as any other show request.
		/// </summary>
		private void OnPlayerRequestsEmote(ObscuredLong emoteId) {
			SuperSpellPlayer player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
			GlobalContext.GetSignal<ShowMatchEmoteSignal>().Dispatch(new MatchEmoteVO(player, emoteId));
		}
	}
}
