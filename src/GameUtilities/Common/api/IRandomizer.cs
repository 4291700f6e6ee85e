using System.Collections.Generic;

namespace GameUtilities.Common.api
{
	/// <summary>
	/// Picks items at random from a set of items.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public interface IRandomizer<T>
	{
		/// <summary>
		/// The seed of the random number generator.
		/// </summary>
		int Seed { get; set; }

		int ItemCount { get; }

		T GetRandom();

		T GetRandomAndRemove();

		void AddItems(IEnumerable<T> newItems);

		void AddItem(T item);

		void RemoveItem(T item);

		/// <summary>
		/// Reorders the items randomly.
		/// </summary>
		void Shuffle();
	}
}
