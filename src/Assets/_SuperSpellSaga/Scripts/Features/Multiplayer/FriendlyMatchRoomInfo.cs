/*
 * Describes a two-player friendly room that carries two custom properties: the game mode id and
 * the host's public profile tag. Both values are written to and parsed from Photon property
 * tables. CreateSqlQuery builds a lobby filter that matches rooms with the same mode that are
 * hosted by one batch of the given friends.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using ExitGames.Client.Photon;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
	public class FriendlyMatchRoomInfo : AbstractRoomInfo
	{
		/// <summary>
		/// Int.MinValue and an empty string are the defaults until the constructor sets the real
		/// values.
		/// </summary>
		private readonly PhotonProperty<int> gameModeId = new PhotonProperty<int>("C0", int.MinValue);
		private readonly PhotonProperty<string> hostTag = new PhotonProperty<string>("C1", string.Empty);
		
		private readonly List<Friend> friends;
		
		public FriendlyMatchRoomInfo(IGameMode gameMode, string publicProfileTag, List<Friend> friends) {
			this.gameModeId.UpdateValue(gameMode.Id);
			this.hostTag.UpdateValue(publicProfileTag);
			
			this.friends = friends;
		}
		
		public string HostTag
		{
			get => this.hostTag;
			set => this.hostTag.UpdateValue(value);
		}
		
		public override void UpdateProperties(Hashtable properties) {
			this.gameModeId.ParseFromProperties(properties);
			this.hostTag.ParseFromProperties(properties);
		}
		
		public override Hashtable CreateProperties(bool forceUpdate) {
			Hashtable table = new Hashtable();
			this.gameModeId.ApplyToProperties(table, forceUpdate);
			this.hostTag.ApplyToProperties(table, forceUpdate);
			return table;
		}
		
		/// <summary>
		/// Both keys are listed as lobby properties, so the SQL filter from CreateSqlQuery can
		/// match on them. Passing forceUpdate true puts every value into the initial properties.
		/// </summary>
		public override RoomOptions CreateRoomOptions() {
			return new RoomOptions {
				MaxPlayers = 2,
				PlayerTtl = 3000,
				EmptyRoomTtl = 10000,
				CustomRoomPropertiesForLobby = new[] { this.gameModeId.Key, this.hostTag.Key },
				CustomRoomProperties = CreateProperties(true)
			};
		}

		/// <summary>
		/// Each attempt takes the next window of at most 10 friends and wraps around the list. For
		/// example, with 25 friends, attempt 2 gives count 10 and startIndex 20, so it reads
		/// indices 20 to 24 and then 0 to 4.
		/// </summary>
		public override string CreateSqlQuery(int attempt) {
			var localProfile = GlobalContext.GetModel<IGameState>().Profile.PublicProfile;
	
			string tags = null;

			var count = Mathf.Min(this.friends.Count, 10);
			var startIndex = attempt * count;
			
			for (int i = 0; i < count; i++) {
				var index = (startIndex + i) % this.friends.Count;
				var friend = this.friends[index];

				// Skips an entry that is the same object as the local public profile.
				if (ReferenceEquals(friend, localProfile))
					continue;
				
				if (tags == null)
					tags = String.Empty;
				else
					tags += ", ";

				// Doubles single quotes so each tag stays one quoted literal; a'b becomes 'a''b'.
				var tag = $"{friend.Tag}".Replace("'", "''");
				tags += $"'{tag}'";
			}

			var sql = $"{this.gameModeId.Key} = {this.gameModeId.Value} AND {this.hostTag.Key} IN ({tags})";
			
			return sql;
		}
	}
}
