/*
 * Keeps a persistent map from a notification type key to the id of the scheduled notification, so
 * a later call can look it up or cancel it. Init must run before any other method, since it
 * creates the dictionary and then loads the saved map. Every add or remove rewrites the whole map
 * to local storage as a binary count followed by key/value string pairs. Read and write failures
 * are caught and logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Notifications
{
    public class NotificationStorage
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(NotificationStorage));
        /// <summary>
        /// Local storage key under which Save writes and Load reads the map; changing it leaves
        /// data saved under the old key unread.
        /// </summary>
        public const string DATA_KEY = "OneSignalNotifications";
        public const string DWC_AVAILABLE = "DWC_AVAILABLE";
        public const string DWC_READY_TO_COLLECT = "DWC_READY_TO_COLLECT";
        public const string QUEST_READY_TO_START = "QUEST_READY_TO_START";
        public const string QUEST_READY_TO_COLLECT = "QUEST_READY_TO_COLLECT";
        public const string FRIEND_BONUS_READY_TO_COLLECT = "FRIEND_BONUS_READY_TO_COLLECT";
        public const string IDLE_REWARD_READY_TO_COLLECT = "IDLE_REWARD_READY_TO_COLLECT";
        public const string HERO_KEYS_READY_TO_COLLECT = "HERO_KEYS_READY_TO_COLLECT";

        private Dictionary<string, string> notificationStorage;

        public void Init()
        {
            notificationStorage = new Dictionary<string, string>();
            Load();
        }

        /// <summary>
        /// An existing entry for id is replaced: adding (X, a) and then (X, b) leaves X mapped to b
        /// only.
        /// </summary>
        public void AddNotification(string id, string notificationId)
        {
            if (notificationStorage.ContainsKey(id))
            {
                notificationStorage.Remove(id);
            }
            notificationStorage.Add(id, notificationId);
            Save();
        }

        /// <summary>
        /// Returns the stored id, or null when there is none, and saves even when nothing was
        /// removed.
        /// </summary>
        public string RemoveNotification(string id)
        {
            string notification = GetNotification(id);
            notificationStorage.Remove(id);
            Save();
            return notification;
        }

        public string GetNotification(string id)
        {
            string notification = null;
            notificationStorage.TryGetValue(id, out notification);
            return notification;
        }

        /// <summary>
        /// Layout: an Int32 count, then for each entry the key and value as length-prefixed
        /// strings; Load must read them in the same order.
        /// </summary>
        private void Save()
        {
            try
            {
                var memoryStream = new MemoryStream();
                var binaryWriter = new BinaryWriter(memoryStream);
                binaryWriter.Write(notificationStorage.Count);
                foreach (var entry in notificationStorage)
                {
                    binaryWriter.Write(entry.Key);
                    binaryWriter.Write(entry.Value);
                }
                var writer = GlobalContext.GetService<ILocalStorageWriter>();
                writer.SetBytes(DATA_KEY, memoryStream.ToArray());
            }
            catch (Exception exception)
            {
                // Failures are logged at info level only; the in-memory map keeps the change even
                // if it was not written.
                LOGGER.LogInfo("{0}\n{1}", exception.Message, exception.StackTrace);
            }
        }

        private void Load()
        {
            try
            {
                var reader = GlobalContext.GetService<ILocalStorageReader>();
                // With no saved data the map stays empty.
                if (!reader.HasValue(DATA_KEY))
                {
                    return;
                }
                byte[] byteArray = reader.GetBytes(DATA_KEY);
                var memoryStream = new MemoryStream(byteArray);
                var binaryReader = new BinaryReader(memoryStream);
                int count = binaryReader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string key = binaryReader.ReadString();
                    string value = binaryReader.ReadString();
                    // A duplicate key throws and ends loading; entries read before the failure
                    // stay in the map.
                    notificationStorage.Add(key, value);
                }
            }
            catch (Exception exception)
            {
                LOGGER.LogInfo("{0}\n{1}", exception.Message, exception.StackTrace);
            }
        }
    }
}
