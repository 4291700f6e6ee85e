/*
 * Scrollable area map that lays UI widgets over a world-space map prefab. InitializeWidget creates
 * the boss widget, a root-level map container and the reward widget factory. When the area
 * changes, SetArea loads the area's map prefab, scales both containers to the canvas, and spawns a
 * slot and a stage widget at each marker, plus the boss widget if the area has a boss.
 * UpdateStages then sets each stage's state from the player's progress. Slot and boss clicks are
 * forwarded to callbacks set by the owner, and the scroll helpers move the view to widgets looked
 * up by id.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using DG.Tweening;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem;
using GameUtilities.Communication.Registries;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class AreaMapWidget : UISystem.View.impl.AWidget
    {
        /// <summary>
        /// Inspector-assigned prefab set; every widget and visual this class spawns comes from
        /// here.
        /// </summary>
        [SerializeField]
        private Prefabs prefabs = null;

        [SerializeField]
        private Transform mapPivot = null;

        [SerializeField]
        private UISystem.Components.ScrollRectScroller scroller = null;

        [SerializeField]
        private RectTransform scrollArea = null;

        [SerializeField]
        private Transform uiMapContainer = null;
        
        /// <summary>
        /// Together with uiMapContainer, these two points define the scale correction computed in
        /// SetupMapTransforms.
        /// </summary>
        [SerializeField]
        private RectTransform aspectRatioIndependentPoint = null;

        [SerializeField]
        private RectTransform aspectRatioDependentPoint = null;

        /// <summary>
        /// World-space parent of the loaded map prefab. It is created at scene root rather than
        /// under this widget.
        /// </summary>
        private Transform mapContainer;
        private AreaMapComponent currentMap;

        private List<Widgets.MapSlotWidget> slotWidgets;
        private List<Widgets.MapStageWidget> stageWidgets;
        private Widgets.MapBossWidget bossWidget;

        private SlotRewardWidgetFactory slotRewardWidgetFactory;
        private Action<MapSlot> slotClickCallback;

        /// <summary>
        /// The area currently shown; SetArea compares its Id with the new area's to decide whether
        /// to rebuild the map.
        /// </summary>
        private AreaDefinition area;
        /// <summary>
        /// The active stage last passed to UpdateStages; it stays 0 until the first call, and
        /// ScrollToActiveStage scrolls to it.
        /// </summary>
        private int activeStageId;
        
        public Action BossClickCallback { get; set; }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            //create widget lists
            slotWidgets = new List<Widgets.MapSlotWidget>();
            stageWidgets = new List<Widgets.MapStageWidget>();
            
            //create pivots
            bossWidget = Instantiate(prefabs.BossWidgetPrefab, uiMapContainer);
            bossWidget.ClickDelegate = OnBossClicked;
            
            //create containers
            mapContainer = new GameObject("MapContainer").transform;
            mapContainer.gameObject.AddComponent<Components.TransformFollower>().Target = mapPivot;
            
            //create reward widget factory
            slotRewardWidgetFactory = new SlotRewardWidgetFactory(this.transform);
            foreach (var rewardWidget in this.prefabs.SlotRewardWidgets)
            {
                // Each reward prefab is registered under its condition type with a capacity of 15;
                // a later prefab with the same condition replaces an earlier one.
                slotRewardWidgetFactory.SetPrefab(rewardWidget, 15);
            }

        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();

            if (mapContainer != null)
            {
                Destroy(mapContainer.gameObject);
            }
        }

        /// <summary>
        /// Destroys the map instance and the slot and stage widgets, empties both lists and hides
        /// the boss widget. This leaves an empty state for SetArea to fill.
        /// </summary>
        private void ResetMap()
        {
            if (currentMap != null)
            {
                Destroy(currentMap.gameObject);
            }

            foreach (var slotWidget in slotWidgets)
            {
                Destroy(slotWidget.gameObject);
            }

            foreach (var stageWidget in stageWidgets)
            {
                Destroy(stageWidget.gameObject);
            }
            
            slotWidgets.Clear();
            stageWidgets.Clear();

            bossWidget.transform.localScale = Vector3.zero;
        }

        public void SetScrollable(bool isScrollable)
        {
            scroller.SetScrollable(isScrollable);
        }
        
        public void SetSlotClickCallback(Action<MapSlot> callback)
        {
            slotClickCallback = callback;
        }
        
        public void SetArea(AreaDefinition area, int activeStageId, int stagePoints)
        {
            // The map is rebuilt only on the first call or when the area Id changes. For the same
            // area only the stage states below are refreshed, so a changed map asset under the
            // same Id is not reloaded.
            if (this.area == null || this.area.Id != area.Id)
            {
                ResetMap();

                this.area = area;

                //instantiate prefab
                var assetLoadingService = GlobalContext.GetService<AssetLoadingService>();
                var mapAssetPrefab = assetLoadingService.LoadAsset<AreaMapComponent>(area.AreaMapAssetPath);
                // Parented under mapContainer so it takes the scale set in SetupMapTransforms,
                // which must run before any marker position is read.
                currentMap = Instantiate(mapAssetPrefab, mapContainer.transform);
                
                //resize map based on resolution
                SetupMapTransforms();

                //create slots
                foreach (var slotComponent in currentMap.GetSlots())
                {
                    var widget = Instantiate(prefabs.SlotWidgetPrefab, uiMapContainer);
                    widget.Initialize();
                    widget.SetClickCallback(OnMapSlotClicked);
                    widget.SetSlotRewardWidgetFactory(this.slotRewardWidgetFactory);
                    
                    //move widget to component position
                    var uiPosition = slotComponent.transform.position;
                    uiPosition.z = uiMapContainer.position.z;
                    widget.transform.position = uiPosition;
                    
                    widget.SetSlotDefinition(slotComponent.Definition);

                    slotWidgets.Add(widget);
                }
                
                //create stages
                int stageCounter = 1;
                foreach (var stageComponent in currentMap.GetStages())
                {
                    var widget = Instantiate(prefabs.StageWidgetPrefab, uiMapContainer);

                    //move widget to component position
                    var uiPosition = stageComponent.transform.position;
                    uiPosition.z = uiMapContainer.position.z;
                    widget.transform.position = uiPosition;
                    
                    //create stage data
                    widget.SetStage(stageComponent.StageId, stageCounter, new LocalizedText(stageComponent.Definition.StageName));
                    widget.SetRequiredStagePoints(stageComponent.Definition.Points);

                    stageWidgets.Add(widget);

                    ++stageCounter;
                }
                
                //create area boss UI
                var bossComponent = currentMap.GetAreaBoss();

                // Needs both a boss on the area definition and a boss marker in the prefab.
                // Otherwise the widget keeps the zero scale set by ResetMap and stays hidden.
                if (this.area.AreaBoss != null && bossComponent != null)
                {
                    bossWidget.transform.localScale = Vector3.one;
                    
                    //set boss widget position
                    var uiPosition = bossComponent.transform.position;
                    uiPosition.z = uiMapContainer.position.z;
                    bossWidget.transform.position = uiPosition;
                    
                    //prepare ui
                    bossWidget.SetBoss(area.AreaBoss.BotCharacter.UiPrefab);
                    
                    //spawn visuals
                    var visualsPrefab = Instantiate(prefabs.BossVisuals, bossComponent.transform);
                    bossWidget.SetBossVisuals(visualsPrefab);
                }
            }
            
            // Runs on every call, whether or not the map was rebuilt.
            UpdateStages(activeStageId, stagePoints);
        }
        
        /// <summary>
        /// Walks the stages in creation order. Stages before the active one become Finished, the
        /// active one becomes Active and gets its points, and stages after it become Locked. For
        /// example, with stages 1, 2 and 3 and active stage 2, the states are Finished, Active,
        /// Locked. If no widget has the active id, every stage becomes Finished.
        /// </summary>
        public void UpdateStages(int activeStageId, int stagePoints)
        {
            this.activeStageId = activeStageId;
            
            EMapStageStates nextState = EMapStageStates.Finished;
            
            //update current stage state
            foreach (var widget in stageWidgets)
            {
                if (widget.StageId == activeStageId)
                {
                    widget.SetState(EMapStageStates.Active);
                    widget.SetCurrentStagePoints(stagePoints);
                    nextState = EMapStageStates.Locked;
                }
                else
                {
                    widget.SetState(nextState);
                }
            }
        }

        public Widgets.MapBossWidget GetBossWidget()
        {
            return this.bossWidget;
        }

        public List<Widgets.MapSlotWidget> GetSlotWidgets()
        {
            return this.slotWidgets;
        }

        public List<Widgets.MapStageWidget> GetStageWidgets()
        {
            return this.stageWidgets;
        }
        
        public Widgets.MapSlotWidget GetSlotWidget(int slotId)
        {
            return slotWidgets.Find(widget => widget.SlotId == slotId);
        }
        
        public Widgets.MapStageWidget GetStageWidget(int stageId)
        {
            return stageWidgets.Find(widget => widget.StageId == stageId);
        }

        /// <summary>
        /// Returns Vector3.zero when no widget matches, as the boss and slot variants also do, so
        /// callers can't tell a missing widget from one at the origin.
        /// </summary>
        public Vector3 GetStagePosition(int stageId)
        {
            var widget = GetStageWidget(stageId);

            if (widget != null)
            {
                return widget.transform.position;
            }

            return Vector3.zero;
        }
        public Vector3 GetBossPosition()
        {
            return bossWidget != null ? bossWidget.transform.position : Vector3.zero;
        }

        public Vector3 GetSlotPosition(int slotId)
        {
            var widget = GetSlotWidget(slotId);

            if (widget != null)
            {
                return widget.transform.position;
            }

            return Vector3.zero;
        }
        
        public void ScrollToActiveStage(float duration = 0f)
        {
            ScrollToStage(activeStageId, duration);
        }

        /// <summary>
        /// Scrolls linearly over the given duration; an unknown id leaves the view unchanged.
        /// </summary>
        public void ScrollToStage(int stageId, float duration = 0f)
        {
            var widget = stageWidgets.Find(stageWidget => stageWidget.StageId == stageId);

            if (widget != null)
            {
                scroller.ScrollTo(widget.RectTransform, duration, Ease.Linear);   
            }
        }

        /// <summary>
        /// bossWidget exists from InitializeWidget onward, so this scrolls to it even for areas
        /// where it is hidden at zero scale.
        /// </summary>
        public void ScrollToBossStage(float duration)
        {
            if (this.bossWidget != null)
            {
                this.scroller.ScrollTo(bossWidget.rectTransform(), duration, Ease.Linear);
            }
        }

        public void ScrollToSlot(int slotId, float duration = 0f)
        {
            var widget = slotWidgets.Find(slotWidget => slotWidget.SlotId == slotId);
            
            if (widget != null)
            {
                scroller.ScrollTo(widget.RectTransform, duration, Ease.Linear);   
            }
        }
        
        /// <summary>
        /// Scales both containers so the map's world units match canvas units, then shrinks them by
        /// the aspect-ratio correction. For example, a canvas scale of 0.01 and 100 pixels per unit
        /// give 1. The independent point at x 10, the dependent point at x 8 and the container at x
        /// 0 give totalMapScalar 1 - 2/10 = 0.8. Both containers then get scale 0.8, and a map end
        /// pivot at y 50 yields a scroll height of 50 × 100 × 0.8 = 4000.
        /// </summary>
        private void SetupMapTransforms()
        {
            var rootCanvas = GetRootCanvas();

            float worldToCanvasScalar = rootCanvas.transform.localScale.x * rootCanvas.referencePixelsPerUnit;
            
            //scale map to independent loop point
            float dependentLoopDistance = Mathf.Abs(aspectRatioIndependentPoint.position.x - aspectRatioDependentPoint.position.x);
            float totalMapScalar = 1 - (dependentLoopDistance / Mathf.Abs(aspectRatioIndependentPoint.position.x - uiMapContainer.position.x));

            worldToCanvasScalar *= totalMapScalar;

            //setup container transforms
            Vector3 scale = Vector3.one * worldToCanvasScalar;
            
            uiMapContainer.localScale = scale;

            mapContainer.localScale = scale;
            // Moving mapContainer onto uiMapContainer lines up the map origin with the UI overlay,
            // so marker positions copied into widgets match the map.
            mapContainer.position = uiMapContainer.position;

            //wat magic :)
            float mapHeight = currentMap.GetMapHeight(rootCanvas.referencePixelsPerUnit) * totalMapScalar;
            // Only the scroll area's height changes; its width is kept.
            scrollArea.sizeDelta = new Vector2(scrollArea.sizeDelta.x, mapHeight);
        }

        /// <summary>
        /// GetComponentsInParent lists canvases from this object upward, so scanning from the end
        /// picks the outermost canvas that is active and enabled. Returns null when there is none.
        /// </summary>
        private Canvas GetRootCanvas()
        {
            var canvases = this.gameObject.GetComponentsInParent<Canvas>(false);
            Canvas parentCanvas = null;
            
            if (canvases.Length > 0)
            {
                for (int i = canvases.Length - 1; i >= 0; --i)
                {
                    if (canvases[i].isActiveAndEnabled)
                    {
                        parentCanvas = canvases[i];
                        break;
                    }
                }
            }
            return parentCanvas;
        }

        /// <summary>
        /// Slot widgets report clicks here, and each click is passed to the callback most recently
        /// stored by SetSlotClickCallback.
        /// </summary>
        private void OnMapSlotClicked(MapSlot mapSlot)
        {
            slotClickCallback.TryInvoke(mapSlot);
        }

        private void OnBossClicked()
        {
            BossClickCallback.TryInvoke();
        }

        /// <summary>
        /// Serializable so the inspector can assign all these prefabs as one nested block.
        /// </summary>
        [Serializable]
        private class Prefabs
        {
            public Widgets.MapBossVisuals BossVisuals;
            public Widgets.MapSlotWidget SlotWidgetPrefab;
            public Widgets.MapStageWidget StageWidgetPrefab;
            public Widgets.MapBossWidget BossWidgetPrefab;
            public Widgets.SlotRewardWidget[] SlotRewardWidgets;
        }
    }
}
