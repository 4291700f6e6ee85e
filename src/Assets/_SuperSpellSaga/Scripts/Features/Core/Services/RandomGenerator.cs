/*
 * Wraps a System.Random behind an ObscuredInt seed, which is either drawn from the clock or given,
 * so a known seed replays the same sequence. Range, NextFloat, GetRandom and CreateRandomizer all
 * draw from that one stream, so the order of calls shapes later results. SetSeed replaces the
 * stream and starts it over.
 */
using GameUtilities.Common.impl;
using GameUtilities.Communication.Services.api;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Services
{
    /// <summary>
    /// Pseudo Random number generator
    /// Usage:
    /// <code>
    ///    var generator = GlobalContext.GetService<RandomGenerator>();
    ///    generator.Range(...);
    /// </code>
    /// </summary>
    public class RandomGenerator : IService
    {
        public ObscuredInt Seed { get; private set;}
        private System.Random random;
        private ObscuredInt offset;

        public RandomGenerator ()
        {
            SetSeed(GenerateSeed());
        }

        public RandomGenerator (ObscuredInt seed)
        {
            SetSeed(seed);
        }

        /// <summary>
        /// The upper bound is exclusive, as in System.Random.Next: Range(0, 3) gives 0, 1 or 2, and
        /// equal bounds return min.
        /// </summary>
        public ObscuredInt Range (ObscuredInt min, ObscuredInt max)
        {
            return random.Next ( min, max );
        }

        public float NextFloat ()
        {
            return (float) random.NextDouble ();
        }

        public void SetSeed (ObscuredInt seed)
        {
            Seed = seed;
            random = new System.Random ( seed );
        }

        /// <summary>
        /// The randomizer's seed is drawn from this generator, so each randomizer made here gives
        /// another order while generators of the same seed still make the same ones.
        /// </summary>
        public Randomizer<T> CreateRandomizer<T>()
        {
            // Because the upper bound is exclusive, the seed is never int.MaxValue.
            return new Randomizer<T>{Seed = Range(int.MinValue, int.MaxValue) };
        }

        public Randomizer<T> CreateRandomizer<T>(IEnumerable<T> data)
        {
            Randomizer<T> randomizer = CreateRandomizer<T>();
            randomizer.AddItems(data);
            return randomizer;
        }

        public T GetRandom<T>( ICollection<T> collection )
        {
            if(collection.Count > 0)
            {
                // Walks the enumerator to the chosen index: with 3 items and index 2, the first
                // MoveNext lands on item 0 and two more reach item 2.
                ObscuredInt randomIndex = Range(0, collection.Count);
                IEnumerator<T> enumerator = collection.GetEnumerator();
                enumerator.MoveNext ();
                for (int i = 0; i < randomIndex; ++i) 
                {
                    enumerator.MoveNext ();
                }
                T randomElement = enumerator.Current;
                enumerator.Dispose ();

                return randomElement;
            }

            // An empty collection yields default, which is null for reference types.
            return default(T);
        }

        public ObscuredInt GenerateSeed()
        {
            // The offset belongs to this instance, so a new generator's constructor adds 1; the
            // cast keeps only the low 32 bits of the tick count.
            offset++;
            return (ObscuredInt)(int)(DateTime.UtcNow.Ticks + offset);
        }
    }
}
