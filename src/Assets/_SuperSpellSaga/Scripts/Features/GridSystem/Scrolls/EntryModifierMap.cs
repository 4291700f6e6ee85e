/*
 * Keeps a set of modifiers for one owner and announces changes through three signals. Adding or
 * removing a modifier attaches it to or detaches it from the owner, then dispatches the specific
 * added or removed signal before the general updated signal. Duplicate adds and removals of absent
 * modifiers fire nothing. Queries scan the whole set, by type or by id, and the list-filling
 * methods clear the caller's list first.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
    public class EntryModifierMap
    {
        private readonly Signal modifierUpdatedSignal;
        private readonly Signal<IGridEntryModifier> modifierAddedSignal;
        private readonly Signal<IGridEntryModifier> modifierRemovedSignal;
        /// <summary>
        /// Uniqueness follows the modifiers' own equality. HashSet iteration has no defined order,
        /// so the lists filled below carry no ordering.
        /// </summary>
        private readonly HashSet<IGridEntryModifier> modifiers;
            
        public EntryModifierMap(IGridEntryAttachment owner)
        {
            Owner = owner;
            modifierUpdatedSignal = new Signal();
            modifierAddedSignal = new Signal<IGridEntryModifier>();
            modifierRemovedSignal = new Signal<IGridEntryModifier>();
            modifiers = new HashSet<IGridEntryModifier>();
        }

        public IGridEntryAttachment Owner { get; private set; }

        public ISignal ModifierUpdatedSignal{ get { return modifierUpdatedSignal; }}
        public ISignal<IGridEntryModifier> ModifierAddedSignal{ get { return modifierAddedSignal; }}
        public ISignal<IGridEntryModifier> ModifierRemovedSignal{ get { return modifierRemovedSignal; }}

        /// <summary>
        /// HashSet.Add returns false for an entry already present, so adding the same modifier a
        /// second time neither re-attaches it nor dispatches signals.
        /// </summary>
        public void AddModifier(IGridEntryModifier modifier)
        {
            if (modifiers.Add(modifier))
            {
                modifier.AttachTo(Owner);
                modifierAddedSignal.Dispatch(modifier);
                modifierUpdatedSignal.Dispatch();
            }
        }

        /// <summary>
        /// A modifier not in the set is skipped, so DetachFrom runs only after a matching
        /// successful add.
        /// </summary>
        public void RemoveModifier(IGridEntryModifier modifier)
        {
            if (modifiers.Remove(modifier))
            {
                modifier.DetachFrom(Owner);
                modifierRemovedSignal.Dispatch(modifier);
                modifierUpdatedSignal.Dispatch();
            }
        }

        public bool HasModifier<T>() where T : IGridEntryModifier
        {
            return HasModifier(typeof(T));
        }

        /// <summary>
        /// IsInstanceOfType also matches subclasses and interface implementations, not only the
        /// exact type. The scan stops at the first match.
        /// </summary>
        public bool HasModifier(Type modifierType)
        {
            foreach (var modifier in modifiers)
            {
                if (modifierType.IsInstanceOfType(modifier))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts by ModifierId, not by type. For example, three modifiers where two carry id 5
        /// give 2 for id 5, and an id nobody carries gives 0.
        /// </summary>
        public ObscuredInt GetModifierCount(ObscuredInt modifierId)
        {
            ObscuredInt count = 0;
            foreach (var modifier in modifiers)
            {
                if (modifier.ModifierId == modifierId)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// The container is cleared first, so it ends up holding only this map's matches. The cast
        /// cannot fail because every added item passed the IsInstanceOfType test.
        /// </summary>
        public void GetModifiers<T>(List<T> container) where T : IGridEntryModifier
        {
            container.Clear();
            var filter = typeof(T);
            foreach (var modifier in modifiers)
            {
                if (filter.IsInstanceOfType(modifier))
                {
                    container.Add((T) modifier);
                }
            }
        }

        public void GetModifiers(List<IGridEntryModifier> container)
        {
            container.Clear();
            container.AddRange(modifiers);
        }
    }
}
