using System;

namespace Galbezo.Network.Serializer
{
    /// <summary>
    /// Turns request bodies into bytes and response bytes back into objects.
    /// </summary>
    public interface ISerializer
    {
        byte[] Serialize(object message);

        object Deserialize(byte[] message, Type objectType);

        T Deserialize<T>(byte[] message);
    }
}
