/*
 * Stores and reads simple values in PlayerPrefs behind the local storage reader and writer
 * interfaces. Bools are kept as ints (0 or 1), byte arrays as Base64 strings and enums as their
 * member names, so each key must be read with the getter matching how it was written. The int,
 * float, bool and string setters call Save right after writing, which flushes the preferences to
 * disk.
 */
using System;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Persistence.api;
using UnityEngine;

namespace UnityUtilities.Persistence.impl
{
    public class UnityPlayerPrefsService : ILocalStorageReader, ILocalStorageWriter
    {
        public bool HasValue(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }
        
        public float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }
        
        public bool GetBool(string key, bool defaultValue)
        {
            int iDefaultValue = Convert.ToInt32(defaultValue);
            int iValue = PlayerPrefs.GetInt(key, iDefaultValue);
            // Convert.ToBoolean treats any nonzero int as true, so a stored 2 reads as true.
            return Convert.ToBoolean(iValue);
        }
        
        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public byte[] GetBytes(string key)
        {
            if (PlayerPrefs.HasKey(key))
            {
                // A stored string that is not valid Base64 makes FromBase64String throw a
                // FormatException.
                byte[] bytes = Convert.FromBase64String(PlayerPrefs.GetString(key));
                return bytes;
            }
            return Array<byte>.Empty;
        }

        public T GetEnum<T>(string key, T defaultValue)
        {
            if (PlayerPrefs.HasKey(key))
            {
                string value = PlayerPrefs.GetString(key);
                // Enum.Parse is case-sensitive here. It throws when the stored name is no longer a
                // member of T, for example after a member is renamed, and also when T is not an
                // enum.
                return (T) Enum.Parse(typeof(T), value);
            }
            return defaultValue;
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
        
        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }
        
        public void SetBool(string key, bool value)
        {
            int iValue = Convert.ToInt32(value);
            PlayerPrefs.SetInt(key, iValue);
            PlayerPrefs.Save();
        }
        
        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public void SetEnum<T>(string key, T value)
        {
            if (typeof(T).IsEnum)
            {
                // ToString gives the member name, which GetEnum parses back. A flags value with
                // several bits set becomes a comma-separated list, which Enum.Parse also accepts.
                PlayerPrefs.SetString(key, value.ToString());
            }
            else
            {
                Debug.LogWarning($"Can not save the enum value of key '{key}' because the type '{typeof(T).Name}' is not an enum!");
            }
        }

        public void SetBytes(string key, byte[] bytes)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(bytes));
        }
    }
}
