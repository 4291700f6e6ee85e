/*
 * Base class for result widgets. SetMatchData, SetReward and ShowResult do nothing here and are
 * overridden as needed. Subclasses call Finish when the player is done, which raises OnFinished so
 * the hosting dialog can choose the next scene.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
    public class MatchResultWidget : AWidget
    {
        public event Action OnFinished;

        public virtual void SetMatchData(IGameMode gameMode, Character hero)
        {
        }

        public virtual void SetReward(Reward reward)
        {
        }

        public virtual void ShowResult()
        {
        }

        protected void Finish()
        {
            this.OnFinished.TryInvoke();
        }
    }
}
