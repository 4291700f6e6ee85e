using System.Collections.Generic;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// A composite modifier that modifies the applied value using different keyed modifiers.
	/// 
	/// The keys are not ordered. If you modify the modifier set while you are inside the <c>Modify</c> method
	/// you can have unexpected results.
	/// </summary>
	public class KeyedCompositeModifier<TKey, TValue> : ACompositeModifier<TValue>
	{
		private readonly IDictionary<TKey, IModifier<TValue>> entries;

		public KeyedCompositeModifier()
		{
			this.entries = new Dictionary<TKey, IModifier<TValue>>();
		}

		/// <summary>
		/// Setting an existing key replaces its modifier, so each key holds at most one.
		/// </summary>
		public void Set(TKey key, IModifier<TValue> modifier)
		{
			entries[key] = modifier;
		}

		/// <summary>
		/// Removing a key that is not present does nothing.
		/// </summary>
		public void Remove(TKey key)
		{
			entries.Remove(key);
		}

		protected override IEnumerable<IModifier<TValue>> GetModifiers()
		{
			return entries.Values;
		}
	}
}
