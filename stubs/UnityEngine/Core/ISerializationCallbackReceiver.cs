// Stand-in for the Unity engine's ISerializationCallbackReceiver: told before an object is serialized
// and after it is deserialized (JsonUtility calls it here).
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
