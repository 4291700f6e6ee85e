// Temporary stand-in declarations of core engine types until the engine-core branch is merged. Deleted before the last commit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        public static T Instantiate<T>(T original) where T : Object { return original; }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return original; }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return original; }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return original; }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return original; }
        public static Object Instantiate(Object original) { return original; }
        public static void Destroy(Object o) { }
        public static void Destroy(Object o, float t) { }
        public static void DestroyImmediate(Object o) { }
        public static void DontDestroyOnLoad(Object o) { }
        public static T FindObjectOfType<T>() where T : Object { return null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return null; }
        public int GetInstanceID() { return 0; }
        public HideFlags hideFlags { get; set; }
    }
    public enum HideFlags { None, HideAndDontSave = 61, DontSave = 52 }
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get; set; }
        public T GetComponent<T>() { return default(T); }
        public Component GetComponent(Type t) { return null; }
        public T[] GetComponents<T>() { return null; }
        public void GetComponents<T>(List<T> results) { }
        public T GetComponentInChildren<T>() { return default(T); }
        public T GetComponentInChildren<T>(bool includeInactive) { return default(T); }
        public T[] GetComponentsInChildren<T>() { return null; }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return null; }
        public void GetComponentsInChildren<T>(List<T> results) { }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { }
        public T GetComponentInParent<T>() { return default(T); }
        public T[] GetComponentsInParent<T>() { return null; }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return null; }
        public bool CompareTag(string t) { return false; }
        public void SendMessage(string m) { }
        public void SendMessage(string m, object v) { }
    }
    public class Behaviour : Component
    {
        public bool enabled { get; set; }
        public bool isActiveAndEnabled { get { return enabled; } }
    }
    public class Coroutine { }
    public class YieldInstruction { }
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator e) { return null; }
        public void StopCoroutine(Coroutine c) { }
        public void StopCoroutine(IEnumerator c) { }
        public void StopAllCoroutines() { }
        public void Invoke(string m, float t) { }
        public void CancelInvoke() { }
        public void CancelInvoke(string m) { }
        public static void print(object o) { }
    }
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return null; }
    }
    public sealed class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public GameObject(string name, params Type[] components) { }
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; }
        public bool activeInHierarchy { get; }
        public int layer { get; set; }
        public string tag { get; set; }
        public void SetActive(bool v) { }
        public T AddComponent<T>() where T : Component { return null; }
        public Component AddComponent(Type t) { return null; }
        public T GetComponent<T>() { return default(T); }
        public Component GetComponent(Type t) { return null; }
        public T[] GetComponents<T>() { return null; }
        public void GetComponents<T>(List<T> results) { }
        public T GetComponentInChildren<T>() { return default(T); }
        public T GetComponentInChildren<T>(bool includeInactive) { return default(T); }
        public T[] GetComponentsInChildren<T>() { return null; }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return null; }
        public void GetComponentsInChildren<T>(List<T> results) { }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { }
        public T GetComponentInParent<T>() { return default(T); }
        public T[] GetComponentsInParent<T>() { return null; }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return null; }
        public bool CompareTag(string t) { return false; }
        public static GameObject Find(string n) { return null; }
        public void SendMessage(string m) { }
        public void SendMessage(string m, object v) { }
    }
    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; set; }
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Vector3 lossyScale { get; }
        public Vector3 eulerAngles { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 up { get; set; }
        public Vector3 right { get; set; }
        public Vector3 forward { get; set; }
        public int childCount { get; }
        public Transform root { get; }
        public Transform GetChild(int i) { return null; }
        public Transform Find(string n) { return null; }
        public void SetParent(Transform p) { }
        public void SetParent(Transform p, bool w) { }
        public void SetAsLastSibling() { }
        public void SetAsFirstSibling() { }
        public void SetSiblingIndex(int i) { }
        public int GetSiblingIndex() { return 0; }
        public bool IsChildOf(Transform t) { return false; }
        public Vector3 TransformPoint(Vector3 v) { return v; }
        public Vector3 InverseTransformPoint(Vector3 v) { return v; }
        public Vector3 TransformDirection(Vector3 v) { return v; }
        public void DetachChildren() { }
        public void LookAt(Transform t) { }
        public void LookAt(Vector3 t) { }
        public void Rotate(Vector3 t) { }
        public void Translate(Vector3 t) { }
        public void SetPositionAndRotation(Vector3 p, Quaternion q) { }
        public IEnumerator GetEnumerator() { yield break; }
    }
    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }
    public struct Bounds
    {
        public Vector3 center, size, extents, min, max;
        public Bounds(Vector3 c, Vector3 s) { center = c; size = s; extents = s / 2; min = c; max = c; }
        public void Encapsulate(Vector3 p) { }
        public void Encapsulate(Bounds p) { }
        public bool Contains(Vector3 p) { return false; }
    }
    public struct Matrix4x4
    {
        public static Matrix4x4 identity { get { return new Matrix4x4(); } }
        public Vector3 MultiplyPoint(Vector3 v) { return v; }
        public Vector3 MultiplyPoint3x4(Vector3 v) { return v; }
    }
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }
    public struct LayerMask
    {
        public int value;
        public static int NameToLayer(string n) { return 0; }
        public static int GetMask(params string[] n) { return 0; }
        public static implicit operator int(LayerMask m) { return m.value; }
    }
    public static class Time
    {
        public static float deltaTime { get; set; }
        public static float unscaledDeltaTime { get; set; }
        public static float time { get; set; }
        public static float unscaledTime { get; set; }
        public static float realtimeSinceStartup { get; set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; set; }
    }
    public static class Debug
    {
        public static void Log(object o) { }
        public static void LogWarning(object o) { }
        public static void LogError(object o) { }
        public static void LogFormat(string o, params object[] a) { }
        public static void LogErrorFormat(string o, params object[] a) { }
        public static void LogWarningFormat(string o, params object[] a) { }
        public static void LogException(Exception o) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static void SetResolution(int w, int h, bool f) { }
    }
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static int touchCount { get; set; }
    }
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string s) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float a) { } }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
    public class MultilineAttribute : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string s) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } public AddComponentMenu(string s, int o) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type u) { } public RequireComponent(Type t, Type u, Type v) { } }
    public class PropertyAttribute : Attribute { }
    public class CustomYieldInstruction : IEnumerator
    {
        public virtual bool keepWaiting { get { return false; } }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSeconds : YieldInstruction { public WaitForSeconds(float s) { } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class TextAsset : Object { public string text { get; set; } public byte[] bytes { get; set; } }
    public static class Resources
    {
        public static T Load<T>(string p) where T : Object { return null; }
        public static Object Load(string p) { return null; }
    }
    public enum KeyCode { None, Escape, Space, Return, A, B, C }
    public enum RuntimePlatform { Android, IPhonePlayer }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);
    public abstract class UnityEventBase { public void RemoveAllListeners() { } }
    public class UnityEvent : UnityEventBase
    {
        private readonly System.Collections.Generic.List<UnityAction> l = new System.Collections.Generic.List<UnityAction>();
        public void AddListener(UnityAction a) { l.Add(a); }
        public void RemoveListener(UnityAction a) { l.Remove(a); }
        public void Invoke() { foreach (var a in l.ToArray()) a(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly System.Collections.Generic.List<UnityAction<T0>> l = new System.Collections.Generic.List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { l.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { l.Remove(a); }
        public void Invoke(T0 v) { foreach (var a in l.ToArray()) a(v); }
    }
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> a) { }
        public void RemoveListener(UnityAction<T0, T1> a) { }
        public void Invoke(T0 v, T1 w) { }
    }
}
namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string s) { } }
}
