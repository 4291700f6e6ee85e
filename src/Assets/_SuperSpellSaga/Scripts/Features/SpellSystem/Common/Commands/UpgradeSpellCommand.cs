/*
 * Upgrades a spell once it is non-null and has a next level. It sends a backend upgrade request
 * and, without waiting for the reply, applies the upgrade locally. Locally it records the hero's
 * XP state, upgrades the spell, adds XP to the owning character and deducts soft currency from the
 * profile. It then dispatches the hero, upgrade and profile signals. When the request later
 * completes, success dispatches SpellUpgradeFinishedSignal and failure only dispatches
 * BackendRequestFailedSignal.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class UpgradeSpellCommand : ICommand<SpellVO>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UpgradeSpellCommand));

        public void Execute(SpellVO spell)
        {
            if (spell == null)
            {
                LOGGER.LogError("Trying to upgrade spell which is null!");
                return;
            }

            if (!spell.HasNextLevel())
            {
                LOGGER.LogError("Spell has no more upgrades!");
                return;
            }

            // The request is sent before any local change, and its Then and Catch callbacks run
            // only when it completes.
            UpgradeSpellBackendRequest.SendRequest(spell.Owner.Owner.Id, spell.Id, false)
                                      .Then(() => { OnSpellUpgraded(spell); })
                                      .Catch(OnFailed)
                                      .Done();

            // The result's "previous" fields must be filled before UpgradeSpell and AddXp. Reading
            // them afterwards would make them equal the new values.
            var result = new SpellUpgradeResult();
            result.Spell = spell;

            var spellUpgradeCost = spell.GetUpgradeCost();
            var character = spell.Owner.Owner;
            result.ConsumedSpellPoints = spellUpgradeCost.SpellPoints;
            result.EarnedHeroXp = spellUpgradeCost.XpForHero;
            // RequiredHeroXp is taken at the old level, matching PreviousHeroLevel and
            // PreviousHeroXp.
            result.RequiredHeroXp = (int) character.GetRequiredXpForLevelUp();
            result.PreviousHeroLevel = (int) character.Level;
            result.PreviousHeroXp = (int) character.Xp;

            spell.UpgradeSpell();

            character.AddXp(spellUpgradeCost.XpForHero);

            // The level is read after AddXp. It differs from PreviousHeroLevel only when the added
            // XP carried the character to a new level.
            result.NewHeroLevel = (int) character.Level;

            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            // The upgrade's soft currency cost is subtracted from the profile held by IGameState.
            profile.SoftCurrency -= spellUpgradeCost.SoftCurrency;

            // All three signals go out after every local change, so listeners see the upgraded
            // spell, the new hero XP and the reduced currency.
            GlobalContext.GetSignal<HeroUpdatedSignal>().Dispatch(character);
            GlobalContext.GetSignal<SpellUpgradedSignal>().Dispatch(result);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);
        }

        /// <summary>
        /// Failure is passed on only as a signal tagged with the request type. The local upgrade
        /// made in Execute is left as it is.
        /// </summary>
        private void OnFailed(Exception exception)
        {
            GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<UpgradeSpellBackendRequest>(exception);
        }

        /// <summary>
        /// Runs after the backend confirms the upgrade. This is later than SpellUpgradedSignal,
        /// which goes out as soon as Execute finishes its local changes.
        /// </summary>
        private void OnSpellUpgraded(SpellVO spell)
        {
            GlobalContext.GetSignal<SpellUpgradeFinishedSignal>().Dispatch(spell);
        }
    }
}
