using System.Linq;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Debugging;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Tests.Meta
{
    /// <summary>The player's taps that the tests share.</summary>
    internal static class Taps
    {
        /// <summary>Taps the view's button of the given name.</summary>
        public static void Tap(Component view, string name)
        {
            view.GetComponentsInChildren<Button>(true).First(button => button.name == name).onClick.Invoke();
        }

        /// <summary>Taps the map tab's own Fight button (the area boss widget has one of its own, hidden in the menu).</summary>
        public static void Fight(MenuScene menu)
        {
            var map = menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>();
            map.GetComponentsInChildren<Button>().First(button => button.transform.parent == map.transform && button.name == "Fight").onClick.Invoke();
            menu.Start.Run(1f);
        }

        /// <summary>Taps the rewards dialog's widgets until the dialog closes.</summary>
        public static void TapThroughRewards(MenuScene menu)
        {
            for (var tap = 0; tap < 10 && menu.Dialogs.GetForegroundDialog() is RewardsDialog rewards; tap++)
            {
                rewards.GetComponentsInChildren<MonoBehaviour>().OfType<IPointerDownHandler>().First().OnPointerDown(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
            }
        }

        /// <summary>Opens the cheat dialog with the debug panel's button, taps the cheat's button, then Close.</summary>
        public static void Cheat(MenuScene menu, string cheat)
        {
            Object.FindObjectOfType<MainMenuDebugPanel>().GetComponentInChildren<Button>().onClick.Invoke();
            menu.Start.Run(0.5f);
            var cheats = menu.Foreground<CheatDialog>();
            Tap(cheats, cheat);
            menu.Start.Run(1f);
            Tap(cheats, "Close");
            menu.Start.Run(0.5f);
        }

        /// <summary>Taps the quest slot on the map, the one free hero in the quest's hero list, then start.</summary>
        public static QuestDetailsDialog StartQuest(MenuScene menu, int slot)
        {
            var map = menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>();
            map.AreaMapWidget.GetSlotWidget((int)menu.Profile.MapSlots[slot].MapSlotDefinition.Id).GetComponent<Button>().onClick.Invoke();
            menu.Start.Run(0.5f);
            var details = menu.Foreground<QuestDetailsDialog>();
            details.GetComponentsInChildren<QuestHeroCellRenderer>().Single().GetComponent<Button>().onClick.Invoke();
            Tap(details, "Start");
            menu.Start.Run(1f);
            return details;
        }
    }
}
