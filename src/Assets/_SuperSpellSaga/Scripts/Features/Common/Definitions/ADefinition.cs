/*
 * Base for definition assets whose identity is the serialized id alone: ordering, equality and
 * hashing all use it, so definitions of different subclasses with equal ids compare equal. The id
 * stays -1 until it is set in the asset, and FormerlySerializedAs keeps values saved under the old
 * field name.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Definitions
{
    /// <summary>
    /// Base Definitions for every game logic related definition.
    /// </summary>
    public abstract class ADefinition : ScriptableObject, IComparable<ADefinition>, IEquatable<ADefinition>
    {
        public ObscuredInt Id {
            get { return id; }
        }

        [SerializeField]
        [FormerlySerializedAs("ID")]
        private ObscuredInt id = -1;

        public int CompareTo (ADefinition other)
        {
            return id.CompareTo (other.Id);
        }

        public bool Equals (ADefinition other)
        {
            return id.Equals (other.id);
        }

        public override int GetHashCode ()
        {
            return id;
        }

        public override bool Equals (object other)
        {
            var otherTypedDef = other as ADefinition;
            return otherTypedDef != null ? Equals (otherTypedDef) : false;
        }
    }
}
