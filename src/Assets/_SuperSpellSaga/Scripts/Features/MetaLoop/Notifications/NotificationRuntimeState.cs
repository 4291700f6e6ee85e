/*
 * Holds two public integer counters as a runtime state object.
 */
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Notifications
{
    public class NotificationRuntimeState : IRuntimeState
    {
        public int LastSpellUpgradeCount;
        public int UnlockedHeroCount;
    }
}
