/*
 * Shows cast effects for one player. SetPlayer subscribes to the global cast-started and
 * cast-finished signals, and each handler ignores events about any other player. On start, it asks
 * the match cast model for the owner's current casting spell, gets a visualizer for that spell
 * from SpellEffectService, parents it under this transform and starts it. On finish, it stops the
 * active visualizer and returns it to the pool. Only one visualizer is tracked at a time.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views
{
    public class CastEffectVisualizerController : MonoBehaviour, IPlayerView
    {
        private CastEffectVisualizer activeVisualizer;

        private SuperSpellPlayer owner;

        private void OnDestroy()
        {
            GlobalContext.GetSignal<SpellCastStartedSignal>().RemoveListener(OnCastStarted);
            GlobalContext.GetSignal<SpellCastFinishedSignal>().RemoveListener(OnCastFinished);
        }

        /// <see cref="IPlayerView"/>
        public void SetPlayer(SuperSpellPlayer player)
        {
            owner = player;
            // Listeners are added only for a non-null player; OnDestroy removes them again.
            if (owner != null)
            {
                GlobalContext.GetSignal<SpellCastStartedSignal>().AddListener(OnCastStarted);
                GlobalContext.GetSignal<SpellCastFinishedSignal>().AddListener(OnCastFinished);
            }
        }

        private void StartCasting(SpellCastVO cast)
        {
            // The first lookup may return null for this spell and caster, in which case nothing is
            // shown. Otherwise GetVisualEffect yields the instance that is parented and started.
            CastEffectVisualizer castVisualizer = GlobalContext.GetService<SpellEffectService>().GetCastVisualizer(cast.Spell, cast.Caster);
            if(castVisualizer != null)
            {
                activeVisualizer = GlobalContext.GetService<SpellEffectService>().GetVisualEffect<CastEffectVisualizer>(castVisualizer);
                // Passing false keeps the visualizer's local transform values, so it sits relative
                // to this player view.
                activeVisualizer.transform.SetParent(transform, false);
                activeVisualizer.StartCasting();
            }
        }

        private void FinishCasting()
        {
            if (activeVisualizer != null)
            {
                activeVisualizer.FinishCasting();
                // The visualizer is pooled rather than destroyed, and the field is cleared so a
                // later finish signal does nothing.
                activeVisualizer.Pool();
                activeVisualizer = null;
            }
        }

        #region Event Handling

        private void OnCastStarted(SpellCastVO castVo)
        {
            if (castVo.Caster == owner)
            {
                SpellCastVO casting = GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell(castVo.Caster);
                StartCasting(casting);   
            }
        }

        private void OnCastFinished(SuperSpellPlayer caster)
        {
            if(caster == owner)
            {
                FinishCasting();
            }
        }
        #endregion

    }

}
