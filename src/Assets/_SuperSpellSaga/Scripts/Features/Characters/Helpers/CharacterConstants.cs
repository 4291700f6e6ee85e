/*
 * Holds a character-related limit, the key amount cap, as a compile-time constant.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers {
	public static class CharacterConstants {
		public const int MaxKeyAmount = 5;
	}
}
