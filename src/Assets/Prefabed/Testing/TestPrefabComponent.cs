/*
 * Empty component that gives bindings typed TestPrefabComponent something to find.
 */
using UnityEngine;

namespace Assets.Prefabed.Testing
{
    public class TestPrefabComponent : MonoBehaviour
    {
    }
}
