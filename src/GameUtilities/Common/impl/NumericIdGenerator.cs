/*
 * Hands out increasing ids from one counter through both the long and the int interface, so both
 * draw from the same sequence.
 */
using GameUtilities.Common.api;

namespace GameUtilities.Common.impl
{
    public class NumericIdGenerator : IIdGenerator<long>, IIdGenerator<int>
    {
        private long lastUsedId;

        public NumericIdGenerator(long startId)
        {
            this.lastUsedId = startId;
        }



        int IIdGenerator<int>.GenerateId()
        {
            // The cast keeps only the low 32 bits, so in an unchecked context an id above
            // int.MaxValue wraps.
            return (int)GenerateIdInternal();
        }

        long IIdGenerator<long>.GenerateId()
        {
            return GenerateIdInternal();
        }


        private long GenerateIdInternal()
        {
            // Incrementing first means the start id itself is never returned: starting at 0, the
            // first id is 1.
            ++this.lastUsedId;
            return this.lastUsedId;
        }
    }
}
