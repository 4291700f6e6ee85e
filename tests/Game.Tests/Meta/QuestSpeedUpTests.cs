using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Meta
{
    public class QuestSpeedUpTests
    {
        private static MapReward StartQuest(GameStart start, out PlayerProfileVO profile)
        {
            profile = start.LoadPlayer();
            var quest = profile.MapSlots[0].ActiveMapReward;
            GlobalContext.GetSignal<StartQuestSignal>().Dispatch(quest, new List<Character> { profile.ActiveCharacter });
            start.Run(1f);
            return quest;
        }

        [Fact]
        public void SpeedUpThePlayerCannotPayIsRefused()
        {
            using (var start = new GameStart())
            {
                var quest = StartQuest(start, out var profile);
                OpenDialogVO dialog = null;
                GlobalContext.GetSignal<OpenDialogSignal>().AddListener(vo => dialog = vo);

                GlobalContext.GetSignal<SpeedUpQuestSignal>().Dispatch(quest, 60);
                start.Run(1f);

                Assert.Equal(50, (int)profile.HardCurrency);
                Assert.Same(quest, quest.Owner.ActiveMapReward);
                Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
                Assert.Equal(typeof(PopupDialog), dialog.DialogType);
            }
        }
    }
}
