using System;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Configs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using _SuperSpellSaga.Scripts.Game.UI;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Game.Tests.Start;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UnityUtilities.Animation.AnimationEvents.StateMachineBehaviours;
using UnityUtilities.UI.impl;

namespace Game.Tests.Meta
{
    /// <summary>
    /// Plays the engine's part of the main menu scene for a test, after the start has loaded a
    /// returning player: the scene's dialog controller with the dialogs placed under it, the UI
    /// config that hands it to the context, and the scene's MainMenuContextComponent.
    /// </summary>
    internal sealed class MenuScene : IDisposable
    {
        public readonly GameStart Start = new GameStart();

        public readonly PlayerProfileVO Profile;

        public readonly DialogController Dialogs;

        private readonly GameObject root;

        public MenuScene()
        {
            Profile = Start.LoadPlayer();
            root = new GameObject("MainMenu");
            root.SetActive(false);
            Dialogs = Child("DialogController", root).AddComponent<DialogController>();
            Set(Dialogs, "{\"commonDialogProvider\": \"UI/CommonDialogs\"}");
        }

        /// <summary>A dialog placed under the dialog controller, with the components every dialog has.</summary>
        public T AddDialog<T>() where T : ADialog
        {
            var gameObject = Child(typeof(T).Name, Dialogs.gameObject);
            gameObject.SetActive(false);
            gameObject.AddComponent<Canvas>();
            gameObject.AddComponent<GraphicRaycaster>();
            var animator = gameObject.AddComponent<Animator>();
            Set(gameObject.AddComponent<AnimatorDialogRenderer>(), "{\"animator\": " + Ref(animator) + "}");
            return gameObject.AddComponent<T>();
        }

        /// <summary>The debug panel's cheat dialog, with its close button.</summary>
        public CheatDialog AddCheatDialog()
        {
            var cheats = AddDialog<CheatDialog>();
            Set(cheats, "{\"closeButton\": " + Ref(LabelButton(cheats.gameObject)) + "}");
            return cheats;
        }

        /// <summary>
        /// The rewards dialog with its default intro and a currencies widget whose cells show an
        /// icon and an amount; the animators run a controller whose states report through a
        /// StateEventDispatcher, as the prefabs' controllers do.
        /// </summary>
        public RewardsDialog AddRewardsDialog()
        {
            var dialog = AddDialog<RewardsDialog>();
            Animated(dialog.GetComponent<Animator>());
            var intro = Host.NewPrefab("Intro").AddComponent<RewardIntro>();
            Set(intro, "{\"animator\": " + Ref(Animated(intro.gameObject.AddComponent<Animator>())) + "}");

            var cell = Host.NewPrefab("CurrencyCell").AddComponent<CurrencyRewardCell>();
            var amount = Child("Amount", cell.gameObject);
            amount.AddComponent<TextMeshProUGUI>();
            Set(cell, "{\"animator\": " + Ref(Animated(cell.gameObject.AddComponent<Animator>())) + ", \"icon\": "
                + Ref(cell.gameObject.AddComponent<Image>()) + ", \"amountTxt\": " + Ref(amount.AddComponent<LocalizedTextComponent>()) + "}");
            var currencies = Host.NewPrefab("Currencies").AddComponent<CurrenciesRewardWidget>();
            var row = Child("Cells", currencies.gameObject);
            var layouter = row.AddComponent<UILayouter>();
            Set(layouter, "{\"layoutGroup\": " + Ref(row.AddComponent<CellRow>()) + "}");
            Set(currencies, "{\"cellPrefab\": " + Ref(cell) + ", \"cellContainer\": " + Ref(layouter) + "}");

            Set(dialog, "{\"defaultIntro\": " + Ref(intro) + ", \"conditionIntros\": [], \"rewardWidgetPrefabs\": [" + Ref(currencies)
                + "], \"introContainer\": " + Ref(Child("Intro", dialog.gameObject).transform) + ", \"outroContainer\": "
                + Ref(Child("Outro", dialog.gameObject).transform) + ", \"rewardWidgetContainer\": " + Ref(Child("Rewards", dialog.gameObject).transform) + "}");
            return dialog;
        }

        /// <summary>
        /// The main dialog with its tab view (a 1080 by 1920 viewport with its content and tab input),
        /// tab bar and currency bar, and the four tab panel prefabs with what their setup reads.
        /// </summary>
        public MainDialog AddMainDialog()
        {
            var dialog = AddDialog<MainDialog>();
            var view = Child("TabView", dialog.gameObject);
            var tabView = view.AddComponent<TabView>();
            view.GetComponent<RectTransform>().sizeDelta = new Vector2(1080f, 1920f);
            Set(tabView, "{\"content\": " + Ref(Child("Content", view).AddComponent<RectTransform>()) + "}");
            var bar = Child("CurrencyBar", dialog.gameObject);
            var currencyBar = bar.AddComponent<CurrencyBarWidgetController>();
            Set(currencyBar, "{\"widget\": " + Ref(bar.AddComponent<CurrencyBarWidget>()) + "}");

            var button = Host.NewPrefab("TabButton").AddComponent<BadgeTabBarButton>();
            Set(button, "{\"animator\": " + Ref(button.gameObject.AddComponent<Animator>()) + "}");
            var tabs = "{\"ShopTab\": " + Ref(ShopTab(button)) + ", \"MapTab\": " + Ref(MapTab(button))
                + ", \"HeroSelectionTab\": " + Ref(HeroTab(button)) + ", \"SocialTab\": " + Ref(Tab<TabPanel>("SocialTab", button)) + "}";
            Set(dialog, "{\"tabView\": " + Ref(tabView) + ", \"tabViewInput\": " + Ref(view.AddComponent<TabViewInput>())
                + ", \"tabBar\": " + Ref(Child("TabBar", dialog.gameObject).AddComponent<TabBar>()) + ", \"tabPrefabs\": " + tabs
                + ", \"currencyBarController\": " + Ref(currencyBar) + "}");
            return dialog;
        }

        private static T Tab<T>(string name, TabBarButton button) where T : TabPanel
        {
            var tab = Host.NewPrefab(name).AddComponent<T>();
            Set(tab, "{\"buttonPrefab\": " + Ref(button) + "}");
            return tab;
        }

        /// <summary>The shop tab with its section rects, the coin and gem packs' categories and the free packs' two slots.</summary>
        private static ShopTabPanel ShopTab(TabBarButton button)
        {
            var tab = Tab<ShopTabPanel>("ShopTab", button);
            var free = Child("FreePacks", tab.gameObject).AddComponent<FreePackCategoryWidget>();
            Set(free, "{\"idleReward\": " + Ref(FreePack(free.gameObject)) + ", \"freeKeys\": " + Ref(FreePack(free.gameObject)) + "}");
            Set(tab, "{\"areaPackWidget\": " + Ref(Child("AreaPack", tab.gameObject).AddComponent<AreaPackCategoryWidget>())
                + ", \"scPackCategory\": " + Ref(Child("CoinPacks", tab.gameObject).AddComponent<ShopPackCategoryWidget>())
                + ", \"hcPackCategory\": " + Ref(Child("GemPacks", tab.gameObject).AddComponent<ShopPackCategoryWidget>())
                + ", \"freePackCategory\": " + Ref(free) + ", \"freePackTransform\": " + Ref(free.gameObject.AddComponent<RectTransform>())
                + ", \"staticPackTransform\": " + Ref(Child("StaticPacks", tab.gameObject).AddComponent<RectTransform>())
                + ", \"contentContainer\": " + Ref(Child("Content", tab.gameObject).AddComponent<RectTransform>()) + "}");
            return tab;
        }

        private static TimedShopPackElement FreePack(GameObject parent)
        {
            var pack = Child("FreePack", parent).AddComponent<TimedShopPackElement>();
            var header = Child("Header", pack.gameObject);
            header.AddComponent<TextMeshProUGUI>();
            pack.HeaderLocaText = header.AddComponent<LocalizedTextComponent>();
            pack.CollectedOverlayGameObject = Child("Collected", pack.gameObject);
            pack.TimerText = Child("Timer", pack.gameObject).AddComponent<TextMeshProUGUI>();
            pack.Button = pack.gameObject.AddComponent<Button>();
            return pack;
        }

        /// <summary>The map tab with its map widget, which makes its boss widget from a prefab.</summary>
        private static MapTabPanel MapTab(TabBarButton button)
        {
            var tab = Tab<MapTabPanel>("MapTab", button);
            var boss = Host.NewPrefab("MapBoss").AddComponent<MapBossWidget>();
            Set(boss, "{\"clickArea\": " + Ref(boss.gameObject.AddComponent<Button>()) + "}");
            var map = Child("Map", tab.gameObject).AddComponent<AreaMapWidget>();
            Set(map, "{\"prefabs\": {\"BossWidgetPrefab\": " + Ref(boss) + ", \"SlotRewardWidgets\": []}, \"uiMapContainer\": " + Ref(map.transform) + "}");
            var areaBoss = Child("AreaBoss", tab.gameObject).AddComponent<AreaBossWidget>();
            var fight = Ref(areaBoss.gameObject.AddComponent<Button>());
            Set(areaBoss, "{\"bossFightButton\": " + fight + ", \"normalFightButton\": " + fight + ", \"closeButton\": " + fight + "}");
            Set(tab, "{\"areaMapWidget\": " + Ref(map) + ", \"areaBossWidget\": " + Ref(areaBoss) + "}");
            return tab;
        }

        /// <summary>The hero tab with its hero list and the list's selected hero overlay.</summary>
        private static HeroSelectionTabPanel HeroTab(TabBarButton button)
        {
            var tab = Tab<HeroSelectionTabPanel>("HeroSelectionTab", button);
            var selected = Child("SelectedHero", tab.gameObject).AddComponent<SelectedHeroWidget>();
            Set(selected, "{\"canvasGroup\": " + Ref(selected.gameObject.AddComponent<CanvasGroup>())
                + ", \"selectButton\": " + Ref(Child("Select", selected.gameObject).AddComponent<BaseButton>())
                + ", \"deckButton\": " + Ref(Child("Deck", selected.gameObject).AddComponent<BaseButton>())
                + ", \"clickArea\": " + Ref(selected.gameObject.AddComponent<ClickablePanel>())
                + ", \"spellSlotLayouter\": " + Ref(Child("Spells", selected.gameObject).AddComponent<CellRow>()) + "}");
            var list = Child("Heroes", tab.gameObject);
            var layouter = list.AddComponent<UILayouter>();
            Set(layouter, "{\"layoutGroup\": " + Ref(list.AddComponent<CellRow>()) + "}");
            var heroes = tab.gameObject.AddComponent<HeroListWidget>();
            Set(heroes, "{\"selectedHeroWidget\": " + Ref(selected) + ", \"listLayouter\": " + Ref(layouter) + "}");
            Set(tab, "{\"heroList\": " + Ref(heroes) + "}");
            return tab;
        }

        /// <summary>Gives the animator a controller whose states report their enter and exit to the animator's listeners.</summary>
        public static Animator Animated(Animator animator)
        {
            var controller = new RuntimeAnimatorController();
            Set(controller, "{\"m_StateMachineBehaviours\": [" + Ref(ScriptableObject.CreateInstance<StateEventDispatcher>()) + "]}");
            animator.runtimeAnimatorController = controller;
            return animator;
        }

        /// <summary>The layout group of a row of cells, as the prefabs have one.</summary>
        private sealed class CellRow : LayoutGroup
        {
        }

        /// <summary>A button with its label, as the dialogs' prefabs have them.</summary>
        public static LabelButton LabelButton(GameObject parent)
        {
            var gameObject = Child("Button", parent);
            gameObject.AddComponent<Button>();
            var label = Child("Label", gameObject);
            label.AddComponent<TextMeshProUGUI>();
            var button = gameObject.AddComponent<LabelButton>();
            Set(button, "{\"label\": " + Ref(label.AddComponent<LocalizedTextComponent>()) + "}");
            return button;
        }

        /// <summary>
        /// Wakes the scene: the context component installs the menu's context with the UI config,
        /// and the dialog controller caches its dialogs.
        /// </summary>
        public void Load()
        {
            var uiConfig = root.AddComponent<UiSystemConfig>();
            Set(uiConfig, "{\"dialogController\": " + Ref(Dialogs) + "}");
            var context = root.AddComponent<MainMenuContextComponent>();
            Set(context, "{\"coreContext\": \"" + GameStart.CoreContextPath + "\", \"contextName\": \"MainMenu\", \"uiSystemConfig\": " + Ref(uiConfig) + "}");
            root.SetActive(true);
            Start.Run(0.5f);
        }

        public static GameObject Child(string name, GameObject parent)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent.transform, false);
            return gameObject;
        }

        public static void Set(UnityEngine.Object target, string fields)
        {
            JsonUtility.FromJsonOverwrite(fields, target);
        }

        public static string Ref(UnityEngine.Object target)
        {
            return "{\"instanceID\": " + target.GetInstanceID() + "}";
        }

        public void Dispose()
        {
            Start.Dispose();
        }
    }
}
