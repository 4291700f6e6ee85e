/*
 * Audio categories; All is value 0, which is also the default.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public enum EAudioCategory
	{
		All,
		Background,
		Effect
	}
}
