/*
 * Reveals newly unlocked map slots on the area map one after another. Each slot found on the map
 * gets its data and a spawn animation, followed by a fixed pause. A longer final pause follows
 * only if at least one widget was found.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class MapSlotUnlockAnimation : MonoBehaviour
    {
        [SerializeField] private MapTabPanel mapPanel;
        [SerializeField] private float delayBetweenSlots = 0.2f;
        [SerializeField] private float postDelay = 1f;

        /// <summary>
        /// An empty list yields nothing and finishes at once. Otherwise the total wait is N times
        /// delayBetweenSlots, plus postDelay if anything spawned: with the default values, 3 slots
        /// take 1.6 s.
        /// </summary>
        public IEnumerator Play(List<MapSlot> unlockedSlots)
        {
            var hasPlayedAnimation = false;
            foreach (var unlockedSlot in unlockedSlots)
            {
                Debug.Log("Unlock slot: " + unlockedSlot.Id);
                var slotWidget = mapPanel.AreaMapWidget.GetSlotWidget((int) unlockedSlot.MapSlotDefinition.Id);
                // Slots with no widget on the current area map are skipped, but the per-slot delay
                // below still applies to them.
                if (slotWidget != null)
                {
                    slotWidget.SetSlotData(unlockedSlot);
                    slotWidget.Spawn();
                    hasPlayedAnimation = true;
                }
                
                yield return new WaitForSeconds(delayBetweenSlots);
            }

            if (hasPlayedAnimation)
            {
                yield return new WaitForSeconds(postDelay);
            }
        }
    }
}
