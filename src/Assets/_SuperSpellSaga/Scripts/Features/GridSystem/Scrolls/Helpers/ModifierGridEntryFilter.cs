/*
 * Accepts only entries whose attachment's modifier map holds a modifier of type T.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers {
    using Collections.Filtering.api;

    public class ModifierGridEntryFilter<T> : IFilter<IGridEntry> where T : IGridEntryModifier {
		public bool Accepts(IGridEntry data) {
            return data.Attachment.ModifierMap.HasModifier<T>();
		}
	}
}
