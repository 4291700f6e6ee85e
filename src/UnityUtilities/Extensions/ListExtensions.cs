/*
 * List helpers for bounds-tolerant reads, adds without duplicates, counting, and returning lists
 * to ListPool.
 */
using System;
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;

namespace UnityUtilities.Extensions
{
	public static class ListExtensions
	{
		/// <summary>
		/// Returns default for a null list or an out-of-range index; for example, index 3 on a
		/// 3-element list gives default instead of throwing.
		/// </summary>
		public static T GetSafe<T>(this IList<T> list, int index)
		{
			if (list == null)
			{
				return default(T);
			}

			if (index >= 0 && index < list.Count)
			{
				return list[index];
			}

			return default(T);
		}

		/// <summary>
		/// Gives the list back to the same ListPool that Signal dispatch draws its lists from.
		/// </summary>
		public static void Pool<T>(this List<T> list)
		{
			ListPool<T>.Pool(list);
		}

		/// <summary>
		/// Returns false and leaves the list unchanged when Contains finds an equal element;
		/// otherwise appends and returns true.
		/// </summary>
		public static bool AddIfNotIncluded<T>(this IList<T> list, T element)
		{
			if (list.Contains(element))
			{
				return false;
			}

			list.Add(element);
			return true;
		}

		public static bool IsIndexInRange<T>(this IList<T> list, int index)
		{
			return index >= 0 && index < list.Count;
		}

		/// <summary>
		/// Counts the elements for which the predicate returns true; an empty list gives 0 without
		/// calling it.
		/// </summary>
		public static int GetCount<T>(this IList<T> list, Func<T, bool> validateFunction)
		{
			var count = 0;
			for (var i = 0; i < list.Count; i++)
			{
				var element = list[i];
				if (validateFunction(element))
				{
					count++;
				}
			}

			return count;
		}

		public static int GetCountOf<T>(this IList<T> list, T value) where T : IEquatable<T>
		{
			var count = 0;
			for (var i = 0; i < list.Count; i++)
			{
				var element = list[i];
				// Static object.Equals treats two nulls as equal and never calls Equals on a null
				// element.
				if (Equals(element, value))
				{
					count++;
				}
			}

			return count;
		}
	}
}
