using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services
{
    /// <summary>
    /// Puts a list's elements in random order in place, drawing from the engine's shared generator.
    /// </summary>
    public static class ShuffleExtensions
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
        }
    }
}
