/*
 * Names three action kinds: selecting, deselecting and locking in.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers {
	public enum EActionTypes {
		Select,
		Deselect,
		LockIn,
	}
}
