/*
 * Renders one hero as a cell in the hero list. Initialization spawns the hero's spine preview and
 * sets the name, subtitle, level and mana-type icons. It also sets a label naming the area where
 * the hero becomes available. Each update switches between a locked look and an unlocked look. A
 * small state enum drives an Animator integer parameter. The state is recomputed from three
 * things: whether the hero is locked, whether the profile's current area unlocks it, and whether
 * it is the active hero. Button clicks go out through ClickCallback to the owning list.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using Assets.Source.Prefabed;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Characters;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
	public class HeroListCellRenderer : ListCellRenderer<Character>
	{
		[SerializeField]
		private Button button;

		[SerializeField]
		private LocalizedTextComponent heroNameTxt;

		[SerializeField]
		private LocalizedTextComponent heroSubtitleTxt;

		[SerializeField]
		[PrefabLink]
		private ChestKeysWidget keysWidget;

		[SerializeField]
		private ManaSlotWidget[] manaSlots;

		[SerializeField]
		[PrefabLink]
		private UpgradeWidget upgradeWidget;

		[PrefabLink]
		[SerializeField]
		private CharacterLevelWidget levelWidget;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private HeroAnchor characterAnchor;

		[SerializeField]
		private CharacterRunesWidget runesWidget;

		[SerializeField]
		[PrefabLink]
		private RankingStarsWidget starsWidget;

		[SerializeField]
		private Material lockedMaterial;

		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private LocalizedTextComponent unavailableTxt;

		/// <summary>
		/// Created in InitializeRenderer; both update paths use it, so InitializeRenderer must run
		/// before UpdateRenderer.
		/// </summary>
		private UISpineCharacter characterWidget;

		/// <summary>
		/// Last state passed to SetState; UpdateUnlockedState compares against it so the select or
		/// idle animation plays only when the state really changes.
		/// </summary>
		private EStates state;

		public Action ClickCallback { get; set; }

		private void Awake()
		{
			// Added in Awake, so the listener is attached once per instance, before any cell data
			// arrives.
			button.onClick.AddListener(OnClick);
		}

		public override void InitializeRenderer()
		{
			base.InitializeRenderer();
			CharacterDefinition characterDefinition = CellData.CharacterDefinition;
			// Instantiated without a parent and then handed to characterAnchor.
			characterWidget = Instantiate(characterDefinition.UiSpinePrefab);
			characterAnchor.SetHero(characterWidget);
			heroNameTxt.SetKey(characterDefinition.Details.CharacterName);
			heroSubtitleTxt.SetKey(characterDefinition.Details.CharacterSubtitle);
			levelWidget.SetCharacter(CellData);
			// instant: true makes SetState also play the state's clip directly, so a new cell
			// starts in its final look.
			SetState(GetState(CellData), instant: true);
			// The pooled list is filled with the spell tree's used mana types and is returned to
			// the pool at the end of this method.
			List<ManaDefinition> list = ListPool<ManaDefinition>.Get();
			CellData.CharacterDefinition.SpellTree.GetUsedManaTypes(list);
			// Slots past the number of mana types are hidden. For example, with 4 slots and 2
			// types, slots 0 and 1 get icons and slots 2 and 3 are hidden. Types beyond the slot
			// count are not shown.
			for (int i = 0; i < manaSlots.Length; i++)
			{
				ManaSlotWidget manaSlotWidget = manaSlots[i];
				if (i < list.Count)
				{
					manaSlotWidget.SetVisible(isVisible: true);
					manaSlotWidget.SetManaType(list[i]);
				}
				else
				{
					manaSlotWidget.SetVisible(isVisible: false);
				}
			}
			int availableAreaIndex = GlobalContext.GetService<CharacterService>().GetAvailableAreaIndex(CellData.CharacterDefinition);
			// The area index is zero-based and is shown plus one; index 2 becomes "3" as the
			// argument of the localized label.
			unavailableTxt.SetText(new LocalizedText("label_herolist_unavailable", (availableAreaIndex + 1).ToString()));
			ListPool<ManaDefinition>.Pool(list);
		}

		public override void UpdateRenderer()
		{
			base.UpdateRenderer();
			if (CellData.IsLocked())
			{
				UpdateLockedState();
			}
			else
			{
				UpdateUnlockedState();
			}
		}

		public void SetVisible(bool isVisible)
		{
			canvasGroup.SetVisible(isVisible);
		}

		private void UpdateUnlockedState()
		{
			button.interactable = true;
			characterWidget.SetDefaultMaterial();
			// The key badge shows the count and is visible only when the count, cast to int, is
			// above zero.
			keysWidget.SetAmount((int)CellData.Keys);
			keysWidget.SetVisible((int)CellData.Keys > 0);
			levelWidget.UpdateUI();
			// The star rating comes from the match category the hero's Elo falls into.
			MatchCategoryDefinition matchCategory = GlobalContext.GetModel<GameDatabaseModel>().Datbase.MatchCategoryDatabase.GetMatchCategory(CellData.Elo);
			starsWidget.SetRankingValue((int)matchCategory.Ranking);
			// Animations fire only on a transition: becoming Active plays the select animation,
			// and any other new state plays idle.
			EStates eStates = GetState(CellData);
			if (eStates != state)
			{
				SetState(eStates, instant: false);
				if (eStates == EStates.Active)
				{
					characterWidget.PlaySelectAnimation();
				}
				else
				{
					characterWidget.PlayIdleAnimation();
				}
			}
			int spellUpgradeCount = CellData.SpellTree.GetSpellUpgradeCount();
			upgradeWidget.SetUpgradeAmount(spellUpgradeCount, updateVisibility: true);
		}

		/// <summary>
		/// A locked hero is Unavailable when the current area does not unlock it, and Locked
		/// otherwise. An unlocked hero is Active or Inactive, following IsActive.
		/// </summary>
		private EStates GetState(Character hero)
		{
			if (hero.IsLocked())
			{
				return (!IsHeroAvailable(hero)) ? EStates.Unavailable : EStates.Locked;
			}
			return (!hero.IsActive) ? EStates.Inactive : EStates.Active;
		}

		/// <summary>
		/// Looks up the profile's current area definition and asks whether that area has this hero
		/// unlocked. It reads the global models on every call.
		/// </summary>
		private static bool IsHeroAvailable(Character hero)
		{
			IGameState model = GlobalContext.GetModel<IGameState>();
			GameDatabaseModel model2 = GlobalContext.GetModel<GameDatabaseModel>();
			AreaDefinition areaDefinition = model2.Datbase.GetAreaDefinition(model.Profile.AreaDefinitionId.Value);
			bool result = areaDefinition.HasHeroUnlocked(hero.CharacterDefinition);
			return result;
		}

		/// <summary>
		/// Disables the button, stops the preview's animations and swaps in lockedMaterial; the
		/// state is applied instantly, so no transition plays.
		/// </summary>
		private void UpdateLockedState()
		{
			button.interactable = false;
			characterWidget.StopAnimations();
			characterWidget.SetMaterial(lockedMaterial);
			SetState((!IsHeroAvailable(CellData)) ? EStates.Unavailable : EStates.Locked, instant: true);
			upgradeWidget.SetVisible(isVisible: false);
			runesWidget.SetCharacter(CellData);
		}

		private void OnClick()
		{
			ClickCallback.TryInvoke();
		}

		/// <summary>
		/// Stores the state and writes its enum value to the Animator's "State" integer; for
		/// example, Unavailable writes -1. When instant is set, it also plays the Animator state
		/// named after the enum member. The Animator therefore needs states named Locked, Inactive,
		/// Active and Unavailable.
		/// </summary>
		private void SetState(EStates state, bool instant)
		{
			this.state = state;
			animator.SetInteger("State", (int)state);
			if (instant)
			{
				animator.Play(state.ToString());
			}
		}

		/// <summary>
		/// The numeric values are what the Animator's State parameter receives.
		/// </summary>
		private enum EStates
		{
			Locked = 0,
			Inactive = 1,
			Active = 2,
			Unavailable = -1
		}
	}
}
