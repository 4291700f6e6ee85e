using System.Collections.Generic;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// A composite modifier that modifies the applied value using different priority modifiers.
	/// 
	/// The execution order is defined by the priority of each modifier. The higher the priority the earlier
	/// it gets executed.
	/// </summary>
	public class PrioritizedCompositeModifier<T> : ACompositeModifier<T>
	{
		private readonly IList<ModifierEntry> modifiers;


		public PrioritizedCompositeModifier()
		{
			this.modifiers = new List<ModifierEntry>();
		}

		/// <summary>
		/// Inserts before the first entry with strictly lower priority, so equal priorities keep
		/// insertion order: adding 3 to 5,3 gives 5,3,3 with the new one last.
		/// </summary>
		public void Add(IModifier<T> modifier, int priority)
		{
			var modEntry = new ModifierEntry(modifier, priority);
			for (var i = 0; i < modifiers.Count; ++i)
			{
				if (priority > modifiers[i].Priority)
				{
					modifiers.Insert(i, modEntry);
					return;
				}
			}

			modifiers.Add(modEntry);
		}

		/// <summary>
		/// Only the first matching entry is removed; a modifier added twice needs two calls.
		/// </summary>
		public void Remove(IModifier<T> modifier)
		{
			for (var i = 0; i < modifiers.Count; ++i)
			{
				var probableModifier = modifiers[i];
				if (Equals(modifier, probableModifier.Modifier))
				{
					modifiers.RemoveAt(i);
					return;
				}
			}
		}

		protected override IEnumerable<IModifier<T>> GetModifiers()
		{
			foreach (var entry in modifiers)
			{
				yield return entry.Modifier;
			}
		}


		private class ModifierEntry : System.IComparable<ModifierEntry>
		{
			public readonly IModifier<T> Modifier;
			public readonly int Priority;

			public ModifierEntry(IModifier<T> modifier, int priority)
			{
				Modifier = modifier;
				Priority = priority;
			}

			public int CompareTo(ModifierEntry other)
			{
				return Priority.CompareTo(other.Priority);
			}
		}
	}
}
