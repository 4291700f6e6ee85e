/*
 * Tabs of the main dialog; the default value 0 is Shop.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main
{
	public enum EMainDialogTabs
	{
		Shop,
		Map,
		HeroSelection,
		Social,
	}
}
