/*
 * Binds HeroSelectionTabPanel to game data. RegisterAtWidget loads the profile's characters into
 * the hero list and hooks two callbacks. Activating a hero dispatches
 * SetLocalPlayerCharacterSignal, and asking for details opens SpellTreeDialog for that character.
 * Local player character and profile update signals refresh the list. UnregisterFromWidget clears
 * the callbacks and detaches those listeners.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class HeroSelectionTabPanelController : AWidgetController<HeroSelectionTabPanel>, IDialogEventListener {
		public void OnDialogBecomesVisible() {
			Widget.HeroList.UpdateList();
		}
		/// <summary>
		/// Intentionally empty; only becoming visible needs a refresh.
		/// </summary>
		public void OnDialogBecomesInvisible() {
		}
		protected override void RegisterAtWidget(HeroSelectionTabPanel widget) {
			base.RegisterAtWidget(widget);
			List<Character> characterList = GlobalContext.GetModel<IGameState>().Profile.Characters;
			widget.HeroList.SetHeroes(characterList);
			widget.HeroList.SetDetailsCallback(OnShowDetails);
			widget.HeroList.SetActivateCharacterCallback(OnCharacterSelected);
			GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().AddListener(OnLocalPlayerCharacterUpdated);
			// Both listeners are removed again in UnregisterFromWidget.
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnLocalPlayerProfileUpdated);
		}
		protected override void UnregisterFromWidget(HeroSelectionTabPanel widget) {
			widget.HeroList.SetDetailsCallback(null);
			widget.HeroList.SetActivateCharacterCallback(null);
			GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().RemoveListener(OnLocalPlayerCharacterUpdated);
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnLocalPlayerProfileUpdated);
		}
		private void OnCharacterSelected(Character character) {
			GlobalContext.GetSignal<SetLocalPlayerCharacterSignal>().Dispatch(character);
		}
		private void OnShowDetails(Character character) {
			var ctx = new SpellTreeDialogContext(character);
			GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.SpellTreeDialog>(ctx);
		}
		private void OnLocalPlayerCharacterUpdated() {
			Widget.HeroList.UpdateList();
		}
		private void OnLocalPlayerProfileUpdated(PlayerProfileVO playerProfile) {
			// Passes false, so the badge shows changes against the stored baseline without
			// resetting it.
			Widget.UpdateBadge(false);
			// Re-reads the characters from the game state model rather than from the signal's
			// profile.
			List<Character> characterList = GlobalContext.GetModel<IGameState>().Profile.Characters;
			Widget.HeroList.SetHeroes(characterList);
		}
	}
}
