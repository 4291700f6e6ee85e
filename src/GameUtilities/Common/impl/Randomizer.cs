using System;
using System.Collections.Generic;
using GameUtilities.Common.api;

namespace GameUtilities.Common.impl
{
	/// <summary>
	/// Implementation of a <see cref="IRandomizer{T}"/> that can work with multiple
	/// sets of objects.
	/// </summary>
	/// <typeparam name="T">The type of objects the randomizer shall work with.</typeparam>
	public class Randomizer<T> : IRandomizer<T>
	{
		/// <summary>
		/// The seed of the PRNG.
		/// </summary>
		private int seed;

		/// <summary>
		/// Whether a seed has been set on the PRNG.
		/// </summary>
		private bool seedSet;

		/// <summary>
		/// The items the randomizer can choose from.
		/// </summary>
		private readonly List<T> items;

		/// <summary>
		/// The PRNG the randomizer uses.
		/// </summary>
		private Random random;



		/// <summary>
		/// Creates a new randomizer without any items.
		/// </summary>
		public Randomizer()
		{
			items = new List<T>();
			// Starts with a default-seeded Random. Only setting Seed replaces it.
			random = new Random();
		}

		/// <summary>
		/// Creates a new randomizer using a given set of items.
		/// </summary>
		/// <param name="availableItems">The items the randomizer shall choose from.</param>
		public Randomizer(params T[] availableItems)
			: this()
		{
			Initialize(availableItems);
		}

		/// <summary>
		/// Creates a new randomizer using a given set of items.
		/// </summary>
		/// <param name="availableItems">The items the randomizer shall choose from.</param>
		public Randomizer(IEnumerable<T> availableItems)
			: this()
		{
			Initialize(availableItems);
		}



		/// <summary>
		/// The seed of the inner PRNG.
		/// </summary>
		/// <remarks>
		/// Note that the this will regenerate the inner PRNG if you change the seed.
		/// </remarks>
		public int Seed
		{
			get
			{
				return seed;
			}
			set
			{
				// The first set or a different value rebuilds the PRNG, so the sequence restarts
				// from that seed.
				if (!seedSet || value != seed)
				{
					seedSet = true;
					seed = value;
					random = new Random(seed);
				}
			}
		}

		public int ItemCount
		{
			get
			{
				return items.Count;
			}
		}



		/// <summary>
		/// Gets a random item.
		/// </summary>
		/// <returns>A random item from the available items.</returns>
		public T GetRandom()
		{
			if (items.Count > 0)
			{
				// The upper bound is exclusive, so the index ranges from 0 to Count-1.
				var index = this.random.Next(0, items.Count);
				return items[index];
			}
			// An empty item list yields default(T) instead of throwing.
			return default(T);
		}

		/// <summary>
		/// Gets a random item and removes it afterwards.
		/// </summary>
		/// <returns>A random item from the available items.</returns>
		public T GetRandomAndRemove()
		{
			var item = GetRandom();
			// Removes the first equal occurrence in the list. On an empty list nothing is removed.
			items.Remove(item);
			return item;
		}

		/// <summary>
		/// Adds new items to the ones currently available to select from.
		/// </summary>
		/// <param name="newItems">The new items to add.</param>
		public void AddItems(IEnumerable<T> newItems)
		{
			items.AddRange(newItems);
		}

		/// <summary>
		/// Adds a new item to the ones currently available to select from.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void AddItem(T item)
		{
			items.Add(item);
		}

		/// <summary>
		/// Removes an item from the ones currently available to select from.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		public void RemoveItem(T item)
		{
			items.Remove(item);
		}



		/// <summary>
		/// Reorders the availble items randomly.
		/// </summary>
		public void Shuffle()
		{
			int n = items.Count;
			// This is Fisher-Yates from the back. With 3 items, slot 2 swaps with a random slot
			// from 0 to 2, then slot 1 swaps with one from 0 to 1.
			while (n > 1)
			{
				--n;
				// Using n + 1 keeps slot n itself as a possible pick, so an item may stay in
				// place.
				int k = random.Next(n + 1);
				T value = items[k];
				items[k] = items[n];
				items[n] = value;
			}
		}



		private void Initialize(IEnumerable<T> availableItems)
		{
			this.items.AddRange(availableItems);
		}
	}
}
