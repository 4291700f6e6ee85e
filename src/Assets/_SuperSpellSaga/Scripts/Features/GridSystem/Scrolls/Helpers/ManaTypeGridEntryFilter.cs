/*
 * Accepts grid entries whose attachment's mana type matches one of an allowed set, comparing by
 * Id. With no allowed types, it accepts every entry.
 */
using Collections.Filtering.api;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers
{
    public class ManaTypeGridEntryFilter : IFilter<IGridEntry>
    {
        private readonly IList<ManaDefinition> allowedManaTypes;

        public ManaTypeGridEntryFilter(ManaDefinition allowedManaType)
        {
            if (allowedManaType != null)
            {
                allowedManaTypes = new[] { allowedManaType };
            }
            else
            {
                // A null mana type leaves the list null, which Accepts treats as no restriction.
                allowedManaTypes = null;
            }
        }

        public ManaTypeGridEntryFilter(IList<ManaDefinition> allowedManaTypes)
        {
            // The list is stored, not copied, so later changes to it change what the filter
            // accepts.
            this.allowedManaTypes = allowedManaTypes;
        }

        public bool Accepts(IGridEntry data)
        {
            // A null list and an empty list both skip to accepting. Example: with allowed types A
            // and B, an entry passes only if its mana Id equals A's Id or B's Id.
            if (allowedManaTypes != null && allowedManaTypes.Count > 0)
            {
                foreach (ManaDefinition allowedManaType in allowedManaTypes)
                {
                    if (data.Attachment.ManaType.Id == allowedManaType.Id)
                        return true;
                }

                return false;
            }

            return true;
        }
    }
}
