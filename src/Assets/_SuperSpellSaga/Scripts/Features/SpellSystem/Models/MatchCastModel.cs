/*
 * Tracks one cast queue per player for a match, keyed with SuperSpellPlayerComparer. Every
 * per-player query goes through GetOrCreateCastQueue, so asking about a player who has no queue
 * creates and stores an empty one. Because of this, even read-only calls add entries.
 * GetCastQueues returns the live dictionary values, so it covers only the players queried or
 * queued so far. Counts, casting state, current spell and progress are read straight from the
 * player's PlayerCastQueue.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public class MatchCastModel : IMatchCastModel, IModel
	{
		private readonly Dictionary<SuperSpellPlayer, PlayerCastQueue> spellQueues
			= new Dictionary<SuperSpellPlayer, PlayerCastQueue>( SuperSpellPlayerComparer.Instance );

		public int GetQueuedSpellCount( SuperSpellPlayer player )
		{
			return GetOrCreateCastQueue( player ).SpellsInQueue;
		}

		public bool HasSpellsInQeue( SuperSpellPlayer player )
		{
			return GetQueuedSpellCount( player ) > 0;
		}

		/// <summary>
		/// Returns the first element of the queue's enumeration, or null when the queue is empty.
		/// </summary>
		public SpellCastVO GetNextQueuedSpell( SuperSpellPlayer player )
		{
			foreach ( var queue in GetSpellQueue( player ).GetQueue() )
				return queue;

			return null;
		}

		public PlayerCastQueue GetSpellQueue( SuperSpellPlayer player )
		{
			return GetOrCreateCastQueue( player );
		}

		public bool IsCastingSpell( SuperSpellPlayer player )
		{
			return GetOrCreateCastQueue( player ).IsCasting;
		}

		public SpellCastVO GetCastingSpell( SuperSpellPlayer player )
		{
			return GetOrCreateCastQueue( player ).CastingSpell;
		}

		public IEnumerable<PlayerCastQueue> GetCastQueues()
		{
			return spellQueues.Values;
		}

		public ObscuredFloat GetRelativeCastProgress( SuperSpellPlayer player )
		{
			return GetOrCreateCastQueue( player ).RelativeCastProgress;
		}

		/// <summary>
		/// This lazy creation is why callers never get a null queue back.
		/// </summary>
		private PlayerCastQueue GetOrCreateCastQueue( SuperSpellPlayer player )
		{
			if ( !spellQueues.TryGetValue( player, out var queue ) )
			{
				queue = new PlayerCastQueue( player );
				spellQueues.Add( player, queue );
			}

			return queue;
		}
	}
}
