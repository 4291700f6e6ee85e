/*
 * Holds saved tutorial state, a version string and the set of finished tutorial keys. The nested
 * Serializer stores it in binary: the version string, an Int32 count, then each key as a string.
 * Deserialize reads the same sequence into a new object, so the two methods must change together
 * or saved data will no longer read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galbezo.Scripts;
using UnityEngine;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs
{
    [Serializable]
    public class GameTutorialProgressVO
    {
        public string TutorialVersion;
        /// <summary>
        /// Readonly fixes only the reference; the set is filled in place, and a key added twice is
        /// stored once.
        /// </summary>
        public readonly HashSet<string> FinishedTutorialKeys;
        
        public GameTutorialProgressVO()
        {
            FinishedTutorialKeys = new HashSet<string>();
        }

        public class Serializer : ISerializer<GameTutorialProgressVO>
        {
            public void Serialize(BinaryWriter writer, GameTutorialProgressVO value)
            {
                // BinaryWriter.Write(string) throws on null, so TutorialVersion must be set before
                // saving.
                writer.Write(value.TutorialVersion);
                writer.Write(value.FinishedTutorialKeys.Count);

                foreach (var finishedTutorialKey in value.FinishedTutorialKeys)
                {
                    writer.Write(finishedTutorialKey);
                }
            }

            public GameTutorialProgressVO Deserialize(BinaryReader reader)
            {
                var result = new GameTutorialProgressVO();

                result.TutorialVersion = reader.ReadString();

                // The count says how many key strings follow; with a count of 2, two strings are
                // read, and a repeated key would leave one entry in the set.
                var tutorialCount = reader.ReadInt32();

                for (var i = 0; i < tutorialCount; i++)
                {
                    result.FinishedTutorialKeys.Add(reader.ReadString());
                }

                return result;
            }
        }
    }
}
