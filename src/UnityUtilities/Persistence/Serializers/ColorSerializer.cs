/*
 * Writes a color as four 32-bit floats, 16 bytes in the order r, g, b, a, and reads them back in
 * that same order. The stream carries no field markers, so the two methods must stay in step.
 */
using System.IO;
using UnityEngine;
using UnityUtilities.Persistence.Serializers.api;

namespace UnityUtilities.Persistence.Serializers
{
    public class ColorSerializer : ISerializer<Color>
    {
        public void Serialize(BinaryWriter writer, Color value)
        {
            writer.Write(value.r);
            writer.Write(value.g);
            writer.Write(value.b);
            writer.Write(value.a);
        }

        public Color Deserialize(BinaryReader reader)
        {
            float r = reader.ReadSingle();
            float g = reader.ReadSingle();
            float b = reader.ReadSingle();
            float a = reader.ReadSingle();

            Color value = new Color(r, g, b, a);
            
            return value;
        }
    }
}
