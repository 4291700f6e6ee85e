/*
 * Holds modifiers in a list and exposes list-style editing, counting, indexing and enumeration.
 * GetModifiers hands the live list to the base class. Any edit therefore takes effect on the next
 * modification.
 */
using System.Collections;
using System.Collections.Generic;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// A simple composite modifier that combines multiple modifiers.
	/// 
	/// In the <c>Modify</c> it applies the contained modifiers in the order they were added. The order is garantiated
	/// by using a list internally.
	/// </summary>
	public class SimpleCompositeModifier<T> : ACompositeModifier<T>, ICompositeModifier<T>
	{
		private readonly List<IModifier<T>> modifiers;

		/// <summary>
		/// Chaining to the parameterless constructor creates the list before AddRange fills it.
		/// </summary>
		public SimpleCompositeModifier(IEnumerable<IModifier<T>> modifiers)
			: this()
		{
			this.modifiers.AddRange(modifiers);
		}
		public SimpleCompositeModifier()
		{
			this.modifiers = new List<IModifier<T>>();
		}


		public int Count
		{
			get { return modifiers.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		protected override IEnumerable<IModifier<T>> GetModifiers()
		{
			return modifiers;
		}

		public void Add(IModifier<T> modifier)
		{
			modifiers.Add(modifier);
		}

		public bool Remove(IModifier<T> modifier)
		{
			// Removes only the first equal entry and returns false when none matches; the same
			// modifier may be added more than once.
			return modifiers.Remove(modifier);
		}

		public int IndexOf(IModifier<T> modifier)
		{
			return modifiers.IndexOf(modifier);
		}

		public void Insert(int index, IModifier<T> modifier)
		{
			// Lets a caller place a modifier at a chosen position, ahead of entries added earlier.
			modifiers.Insert(index, modifier);
		}

		public void RemoveAt(int index)
		{
			modifiers.RemoveAt(index);
		}

		public IModifier<T> this[int index]
		{
			get { return modifiers[index]; }
			set { modifiers[index] = value; }
		}

		public void Clear()
		{
			modifiers.Clear();
		}

		public bool Contains(IModifier<T> item)
		{
			return modifiers.Contains(item);
		}

		public void CopyTo(IModifier<T>[] array, int arrayIndex)
		{
			modifiers.CopyTo(array, arrayIndex);
		}

		public IEnumerator<IModifier<T>> GetEnumerator()
		{
			return modifiers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
