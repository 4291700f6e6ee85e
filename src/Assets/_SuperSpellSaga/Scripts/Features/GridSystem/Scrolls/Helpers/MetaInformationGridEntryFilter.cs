/*
 * Accepts an entry only if its attachment has every required meta information value. A null list
 * accepts all entries, and so does an empty one.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers {
    using System.Collections.Generic;

    using SpellSystem.Common.Definitions;

    using Collections.Filtering.api;

    public class MetaInformationGridEntryFilter : IFilter<IGridEntry> {
        private readonly List<EEffectMetaInformation> requiredMetaInformation;

        public MetaInformationGridEntryFilter(List<EEffectMetaInformation> requiredMetaInformation) {
            this.requiredMetaInformation = requiredMetaInformation;
        }

        public bool Accepts(IGridEntry data) {
            if (this.requiredMetaInformation != null) {
                foreach (var metaInformation in this.requiredMetaInformation) {
                    // Returns at the first missing value: with [A, B] required, an attachment
                    // holding only A is rejected once B is checked.
                    if (!data.Attachment.HasMetaInformation(metaInformation)) {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
