using System.IO;

namespace UnityUtilities.Persistence.Serializers.api
{
    /// <summary>
    /// Writes values of the type <typeparamref name="T"/> to a binary stream and reads them back.
    /// </summary>
    public interface ISerializer<T>
    {
        void Serialize(BinaryWriter writer, T value);

        T Deserialize(BinaryReader reader);
    }
}
