/*
 * Keeps one composite modifier per player, keyed with SuperSpellPlayerComparer. A value runs
 * through that player's composite, or comes back unchanged when the player has none.
 */
using System.Collections.Generic;
using GameUtilities.ModifierAPI.api;
using GameUtilities.ModifierAPI.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl
{
	public abstract class AbstractModifierModel <T> where T : IModifier<ObscuredInt>
	{
		protected readonly Dictionary<SuperSpellPlayer, ICompositeModifier<ObscuredInt>> currentModifiers =
			new Dictionary<SuperSpellPlayer, ICompositeModifier<ObscuredInt>>( SuperSpellPlayerComparer.Instance );
		
		public ObscuredInt GetModifier( SuperSpellPlayer player, ObscuredInt value )
		{
			if ( currentModifiers.ContainsKey( player ) )
				return currentModifiers[player].Modify( value );

			return value;
		}

		public void AddModifier( SuperSpellPlayer player, T modifier )
		{
			// The composite is created when the player's first modifier is added; entries are
			// never removed from the dictionary, only emptied.
			if ( !currentModifiers.ContainsKey( player ) )
				currentModifiers.Add( player, new SimpleCompositeModifier<ObscuredInt>() );
			
			currentModifiers[player].Add( modifier );
		}

		/// <summary>
		/// Removing from a player with no entry does nothing.
		/// </summary>
		public void RemoveModifier( SuperSpellPlayer player, T modifier )
		{
			if ( currentModifiers.ContainsKey( player ) )
				currentModifiers[player].Remove( modifier );
		}
	}
}
