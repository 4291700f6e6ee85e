/*
 * Lazy sequence helpers: Empty yields nothing, and Filter passes through only the elements the
 * filter accepts, evaluating Accepts as the result is enumerated.
 */
using System.Collections.Generic;
using Collections.Filtering.api;

namespace Assets._SuperSpellSaga.Scripts.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> Empty<T>()
		{
			yield break;
		}
		
	    public static IEnumerable<T> Filter<T>(this IEnumerable<T> enumerable, IFilter<T> filter)
		{
			foreach(T element in enumerable)
			{
				if(filter.Accepts(element))
				{
					yield return element;
				}
			}
		}
    }
}
