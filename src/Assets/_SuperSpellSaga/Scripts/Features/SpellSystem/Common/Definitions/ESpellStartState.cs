/*
 * Start state of a spell. It is stored by its integer value, so reordering members changes what
 * saved values mean.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [Serializable]
    public enum ESpellStartState
    {
        START_LOCKED,
        START_UNLOCKED,
        START_SELECTED
    }
}
