/*
 * Holds one keyed value for Photon custom-property hashtables and tracks changes with a dirty
 * flag. UpdateValue marks it changed only when object.Equals says the new value differs.
 * ApplyToProperties writes it into an outgoing table when dirty or forced, then clears the flag.
 * ParseFromProperties reads it back from an incoming table.
 */
using System;
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities
{
    public class PhotonProperty<T>
    {
        public readonly string Key;
        public T Value { get; private set; }

        /// <summary>
        /// Starts true so the first ApplyToProperties always writes the initial value.
        /// </summary>
        private bool propertyChanged = true;

        public PhotonProperty(string key, T initialValue)
        {
            Key = key;
            Value = initialValue;
        }

        public void UpdateValue(T value)
        {
            if (!object.Equals(value, Value))
            {
                propertyChanged = true;
                Value = value;
            }
        }

        public void ApplyToProperties(Hashtable properties, bool forceUpdate)
        {
            if (forceUpdate || propertyChanged)
            {
                properties[Key] = Value;
                propertyChanged = false;
            }
        }

        public bool ParseFromProperties(Hashtable properties)
        {
            if (properties.TryGetValue(Key, out object value))
            {
                // Parsing does not mark the value as changed. The cast throws if the table holds a
                // different type under this key.
                Value = (T) value;
                return true;
            }

            return false;
        }
        
        public static implicit operator T(PhotonProperty<T> property)
        {
            return property.Value;
        }
    }
}
