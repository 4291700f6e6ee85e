/*
 * Finds the first index where Equals matches the element, or -1 when there is none.
 */
namespace Assets.GameToolBox.GameUtilities.Extensions
{
	public static class ArrayExtensions
	{
		public static int GetIndex<T>(this T[] array, T element)
		{
			for (var i = 0; i < array.Length; i++)
			{
				if (array[i].Equals(element))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
