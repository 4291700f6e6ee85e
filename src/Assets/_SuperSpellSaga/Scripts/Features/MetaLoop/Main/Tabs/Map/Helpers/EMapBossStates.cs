/*
 * Has the same three members in the same order as EMapStageStates, but it is a separate type with
 * no conversion between the two.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers
{
    public enum EMapBossStates
    {
        Locked,
        Active,
        Finished
    }
}
