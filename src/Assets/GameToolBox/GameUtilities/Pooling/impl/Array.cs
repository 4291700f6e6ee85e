/*
 * Builds an array from any enumerable by filling a list taken from ListPool and copying it out
 * with ToArray, so the result doesn't share storage with the scratch list handed back afterwards.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.api;
using UnityUtilities.Extensions;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public static class Array<TElementType>
	{
		public static readonly TElementType[] Empty;

		static Array()
		{
			Empty = new TElementType[0];
		}

		public static TElementType[] FromEnumerable(IEnumerable<TElementType> enumerable)
		{
			var list = ListPool<TElementType>.Get();
			list.AddRange(enumerable);
			var array = list.ToArray();
			list.Pool();
			return array;
		}
	}
}
