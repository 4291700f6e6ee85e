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
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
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
