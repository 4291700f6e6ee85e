using System;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl
{
    /// <summary>
    /// Random numbers from its own seed, apart from the engine's shared generator.
    /// </summary>
    public class SeededRange
    {
        private readonly Random random;

        public SeededRange(int seed)
        {
            random = new Random(seed);
        }

        /// <summary>
        /// A number from <paramref name="min"/> (inclusive) to <paramref name="max"/> (exclusive);
        /// <paramref name="min"/> when the range is empty.
        /// </summary>
        public int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }
}
