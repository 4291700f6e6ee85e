/*
 * Test component with two fields marked [PrefabLink] and typed TestPrefabComponent, one public and
 * one private but serialized, as sample binding targets.
 */
using Assets.Source.Prefabed;
using UnityEngine;

namespace Assets.Prefabed.Testing
{
    public class TestComponentToLink : MonoBehaviour
    {
        [PrefabLink]
        public TestPrefabComponent PublicComponent;

        [PrefabLink]
        [SerializeField]
        private TestPrefabComponent privateComponent;
    }
}
