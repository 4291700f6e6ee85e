// Stand-in for the Unity engine's TextAsset: a file of the game's data read as it is (text or bytes),
// as Resources.Load<TextAsset> gives it.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] content;

        internal TextAsset(byte[] content)
        {
            this.content = content;
        }

        /// <summary>The file's content as UTF-8 text.</summary>
        public string text => Encoding.UTF8.GetString(content);

        public byte[] bytes => content;
    }
}
