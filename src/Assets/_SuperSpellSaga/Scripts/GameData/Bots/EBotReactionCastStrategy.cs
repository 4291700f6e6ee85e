/*
 * How a bot picks a reaction cast; EFFICIENT is 0, the default.
 */
namespace Assets._SuperSpellSaga.Scripts.GameData.Bots
{
	public enum EBotReactionCastStrategy
	{
        EFFICIENT,
		STRONGEST
	}
}
