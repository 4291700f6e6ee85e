/*
 * Branch classification of a spell; UNDEFINED is 0, the default.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	public enum ESpellMetaInfoBranch
	{
		UNDEFINED,
		
		FORTHRIGHT,
		
		TEMPTATION,
		
		COMPULSION,
		
		PRUDENT,
	}
}
