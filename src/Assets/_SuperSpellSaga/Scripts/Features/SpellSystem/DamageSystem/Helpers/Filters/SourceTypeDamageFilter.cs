/*
 * Filter that accepts a damage request only when its source category is in a fixed allowed set.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Collections.Filtering.api;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers.Filters
{
    public class SourceTypeDamageFilter : IFilter<DealDamageVO>
    {
        private readonly HashSet<EDamageSourceTypes> allowedSourceTypes;

        public SourceTypeDamageFilter(IEnumerable<EDamageSourceTypes> allowedSourceTypes)
        {
            // The categories are copied into a set, so duplicates collapse and later changes to
            // the argument have no effect.
            this.allowedSourceTypes = new HashSet<EDamageSourceTypes>(allowedSourceTypes);
        }

        public bool Accepts(DealDamageVO data)
        {
            // Throws when the request has no Source.
            return this.allowedSourceTypes.Contains(data.Source.SourceType);
        }
    }
}
