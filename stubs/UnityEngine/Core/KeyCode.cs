// Stand-in for the Unity engine's KeyCode: the keys the game asks about, with the engine's numbers.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        C = 99,
        D = 100,
        F = 102,
        L = 108,
        M = 109,
        O = 111,
        S = 115,
        T = 116,
        U = 117,
        F4 = 285
    }
}
