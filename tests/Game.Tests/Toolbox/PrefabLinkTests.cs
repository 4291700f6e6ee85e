/*
 * Checks that instantiating a prefab through PrefabInstantiator resolves its PrefabLinks. A Panel
 * prefab has a child slot linked to a Badge prefab, plus a PrefabLinker naming the panel's private
 * "badge" field. The copy gets a new Badge under that slot with the field filled, while the
 * prefab's own field stays empty.
 */
using System;
using Assets.Prefabed.Runtime;
using Assets.Source.Prefabed;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Toolbox
{
    [Collection("Engine")]
    public class PrefabLinkTests : IDisposable
    {
        public class Badge : MonoBehaviour
        {
        }

        public class Panel : MonoBehaviour
        {
            /// <summary>
            /// Filled only through the linker by field name, so there is no setter.
            /// </summary>
            [SerializeField]
            private Badge badge;

            public Badge Badge => badge;
        }

        public PrefabLinkTests()
        {
            Host.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
        }

        [Fact]
        public void InstantiatingAPanelCreatesItsLinkedBadgeAndFillsTheField()
        {
            var badgePrefab = Host.NewPrefab("Badge").AddComponent<Badge>();

            var panelPrefab = Host.NewPrefab("Panel");
            var panel = panelPrefab.AddComponent<Panel>();
            var slot = new GameObject("BadgeSlot");
            slot.transform.SetParent(panelPrefab.transform, false);
            var link = slot.AddComponent<PrefabLink>();
            link.SetPrefab(badgePrefab.gameObject);
            // The string names the private field of the panel that receives the badge created for
            // the link.
            panelPrefab.AddComponent<PrefabLinker>().SetLink(panel, "badge", link);

            var copy = PrefabInstantiator.Instantiate(panelPrefab).GetComponent<Panel>();

            Assert.NotNull(copy.Badge);
            Assert.NotSame(badgePrefab, copy.Badge);
            // The new badge is parented to the slot, which is the copy's first child.
            Assert.Same(copy.transform.GetChild(0), copy.Badge.transform.parent);
            Assert.Null(panel.Badge);
        }
    }
}
