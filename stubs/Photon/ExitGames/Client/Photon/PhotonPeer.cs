// Stand-in for the multiplayer service client's PhotonPeer (ExitGames.Client.Photon): holds the
// registry of custom types, each with its one-byte code and its serialize/deserialize methods, that
// event contents are written with.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        private static readonly Dictionary<Type, (byte Code, SerializeMethod Serialize)> serializersByType =
            new Dictionary<Type, (byte Code, SerializeMethod Serialize)>();

        private static readonly Dictionary<byte, DeserializeMethod> deserializersByCode =
            new Dictionary<byte, DeserializeMethod>();

        /// <summary>
        /// Registers a custom type under a code. Returns false, registering nothing, when the type or the
        /// code is taken already or a method is missing.
        /// </summary>
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            if (customType == null || serializeMethod == null || constructor == null)
            {
                return false;
            }

            if (serializersByType.ContainsKey(customType) || deserializersByCode.ContainsKey(code))
            {
                return false;
            }

            serializersByType.Add(customType, (code, serializeMethod));
            deserializersByCode.Add(code, constructor);
            return true;
        }

        internal static bool TryGetSerializer(Type type, out byte code, out SerializeMethod serialize)
        {
            if (serializersByType.TryGetValue(type, out var entry))
            {
                code = entry.Code;
                serialize = entry.Serialize;
                return true;
            }

            code = 0;
            serialize = null;
            return false;
        }

        internal static bool TryGetDeserializer(byte code, out DeserializeMethod deserialize)
        {
            return deserializersByCode.TryGetValue(code, out deserialize);
        }
    }
}
