/*
 * Lists the three kinds of attachment a grid entry can carry, read through
 * IGridEntryAttachment.Type.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers {
	public enum EAttachmentTypes {
		Spell,
		Mana,
		Token,
	}
}
