/*
 * A ScriptableObject base for state conditions. Subclasses must override IsFullfilled, because the
 * base version throws NotImplementedException.
 */
using GameUtilities.StateMachines.api;
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{
    public class AUnityCondition : ScriptableObject, IStateCondition
    {
        public virtual bool IsFullfilled()
        {
            throw new NotImplementedException();
        }
    }
}
