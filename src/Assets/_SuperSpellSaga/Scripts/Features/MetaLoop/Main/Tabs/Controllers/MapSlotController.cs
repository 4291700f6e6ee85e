/*
 * Fills each slot widget on the map with data for the current rotation. For every widget it looks
 * up the player's slot by definition id. If there is none, it falls back to a placeholder future
 * slot that previews the unlock reward, and it clears the widget when neither applies.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Controllers
{
    public class MapSlotController
    {
        private readonly AreaMapWidget mapWidget;
        private readonly MapProgressService progressService;

        public MapSlotController(
            AreaMapWidget mapWidget, 
            MapProgressService progressService)
        {
            this.mapWidget = mapWidget;
            this.progressService = progressService;
        }
        
        /// <summary>
        /// Driven by the widgets already on the map, not by the slots list. Slots without a widget
        /// are ignored, and each widget is updated once per call.
        /// </summary>
        public void UpdateSlots(AreaDefinition area, List<MapSlot> slots) //slot definition and player progress
        {
            var slotWidgets = mapWidget.GetSlotWidgets();

            foreach (var widget in slotWidgets)
            {
                var slotDefinition = widget.SlotDefinition;

                //active slot
                var mapSlot = FindMapSlot(slotDefinition, slots);

                //future slot
                if (mapSlot == null)
                {
                    mapSlot = GetFutureMapSlot(area, slotDefinition);
                }
                
                //setup and show widget
                if (mapSlot != null)
                {
                    widget.SetSlotData(mapSlot);
                }
                else
                {
                    widget.ClearSlot(); //clear slot data that is not relevant for this rotation
                }
            }
        }
        
        /// <summary>
        /// Linear search by definition Id; if the list holds duplicates the first match wins, and
        /// null means the slot isn't active.
        /// </summary>
        private MapSlot FindMapSlot(MapSlotDefinition targetSlotDefinition, List<MapSlot> slots)
        {
            foreach (var slot in slots)
            {
                if (slot.MapSlotDefinition.Id == targetSlotDefinition.Id)
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a slot only for display: it isn't in the player's list, and its reward comes from
        /// the definition's UnlockReward. Returns null when the slot has no unlock reward or the
        /// progress service doesn't report it as future for this area.
        /// </summary>
        public MapSlot GetFutureMapSlot(AreaDefinition area, MapSlotDefinition slot)
        {
            if (slot.UnlockReward != null
                && progressService.IsFutureSlot(area.Id, slot.Id))
            {
                var mapSlot = new MapSlot("futureSlot", slot);
                mapSlot.ActiveMapReward = new MapReward("futureReward", mapSlot, true)
                {
                    RewardDefinition = slot.UnlockReward
                };

                return mapSlot;
            }

            return null;
        }
    }
}
