/*
 * Accepts a grid entry only when its attachment's runtime type is exactly the given type.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Collections.Filtering.api;
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Filters
{
    public class AttachmentTypeGridEntryFilter : IFilter<IGridEntry>
    {
        private readonly Type attachmentType;

        public AttachmentTypeGridEntryFilter(Type attachmentType)
        {
            this.attachmentType = attachmentType;
        }

        public bool Accepts(IGridEntry data)
        {
            // This is exact type equality, so an attachment whose type derives from attachmentType
            // is rejected.
            return data.Attachment.GetType() == attachmentType;
        }
    }
}
