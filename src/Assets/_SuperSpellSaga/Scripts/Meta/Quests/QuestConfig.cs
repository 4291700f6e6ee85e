/*
 * Connects the quest and win-count signals to their commands, and schedules the map-slot countdown
 * on TimerService. One UpdateMapSlotsCommand instance is given to both the timer and the
 * focus-changed signal, so they share its lastUpdateTime. The focus catch-up therefore measures
 * from whichever update ran last, and adding a second instance would break that shared clock.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Command;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Commands;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests
{
    public class QuestConfig : IConfigEntry
    {
        #region IConfigEntry implementation

        public void Bind( IBinder binder )
        {
            binder.SignalBinder.BindCommand( GlobalContext.GetSignal<StartQuestSignal>(), new StartQuestCommand() );
            binder.SignalBinder.BindCommand( GlobalContext.GetSignal<SpeedUpQuestSignal>(), new SpeedUpQuestCommand() );
            binder.SignalBinder.BindCommand( GlobalContext.GetSignal<CollectMapRewardSignal>(), new CollectMapRewardCommand() );

            binder.SignalBinder.BindCommand( GlobalContext.GetSignal<CollectWinCountRewardSignal>(), new CollectWinCountRewardCommand() );

            var updateMapSlotsCommand = new UpdateMapSlotsCommand();
            GlobalContext.GetService<TimerService>().AddTimer( updateMapSlotsCommand.Execute, 1f, true, 1f, true );
            binder.SignalBinder.BindCommand<bool>( GlobalContext.GetSignal<ApplicationFocusChangedSignal>(), updateMapSlotsCommand );
        }

        #endregion
    }
}
