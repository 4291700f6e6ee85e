/*
 * Lays out one player's grid entry visualizers under an anchor transform and converts between grid
 * coordinates and positions. Cell positions are the coordinates times horizontalScale and
 * verticalScale in the anchor's local space, and GetCoordinate reverses this by rounding. The
 * class listens to global spawn and replace signals and keeps only those for the player set
 * through SetPlayer. For each kept entry it takes a pooled visualizer and initialises it with a
 * shared visualization model. OccupyNextSpawnTime hands out spawn times spaced by spawnDelay so
 * that successive spawns are staggered.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine.Profiling;
using UnityEngine;
using UnityEngine.Serialization;

public class GridVisualizer : MonoBehaviour, IPlayerView
{
    [SerializeField]
    private ObscuredFloat horizontalScale = 150f;

    [SerializeField]
    private ObscuredFloat verticalScale = 175f;

    [SerializeField]
    private ObscuredFloat spawnDelay = 0.175f;

    [SerializeField]
    private GridEntryVisualizerPool gridEntryPool;

    [SerializeField]
    [FormerlySerializedAs("EntryParent")]
    private Transform entryAnchor;

    private SuperSpellPlayer owner;

    /// <summary>
    /// -1 lies before any Time.time, so the first call returns the current time.
    /// </summary>
    private float nextSpawnTime = -1;

    private IGameGrid grid;

    private CustomSampler creationSampler;

    private GridVisualizationModel visualizationModel;

    public ObscuredFloat HorizontalScale
    {
        get { return horizontalScale; }
    }

    public ObscuredFloat VerticalScale
    {
        get { return verticalScale; }
    }

    public Transform EntryAnchor
    {
        get { return entryAnchor; }
    }

    protected virtual void Start()
    {
        creationSampler = CustomSampler.Create("CreateGridVisualizer");
        visualizationModel = new GridVisualizationModel();
        // These signals are global, and the handlers filter by owner. OnDestroy removes the
        // listeners again.
        GlobalContext.GetSignal<GridEntrySpawnedSignal>().AddListener(OnGridEntryAdded);
        GlobalContext.GetSignal<GridEntryReplacedSignal>().AddListener(OnGridEntryReplaced);
        // This local hides the grid field. Pools are sized from the local player's grid whichever
        // player this view shows, and the field itself is set only by SetPlayer.
        IGameGrid grid = GlobalContext.GetService<GridService>().GetLocalPlayerGrid();
        this.gridEntryPool.FillPools(grid.Size);
    }

    protected virtual void OnDestroy()
    {
        GlobalContext.GetSignal<GridEntrySpawnedSignal>().RemoveListener(OnGridEntryAdded);
        GlobalContext.GetSignal<GridEntryReplacedSignal>().RemoveListener(OnGridEntryReplaced);
    }

    public float OccupyNextSpawnTime()
    {
        // Example with a spawnDelay of 0.175: at Time.time 10 with nextSpawnTime -1, the call
        // returns 10 and stores 10.175. A second call in the same frame returns 10.175 and stores
        // 10.35, and a call at time 11 returns 11.
        float spawnTime = Mathf.Max(this.nextSpawnTime, Time.time);
        this.nextSpawnTime = spawnTime + this.spawnDelay;
        return spawnTime;
    }

    public Vector3 GetLocalPosition(GridCoordinateVO coordinates)
    {
        // Z is always 0. With the default scales, coordinate (2, 3) maps to (300, 525, 0).
        return new Vector3(coordinates.X * this.horizontalScale, coordinates.Y * this.verticalScale, 0);
    }

    public Vector3 GetWorldPosition(GridCoordinateVO coordinates)
    {
        Vector3 localPos = GetLocalPosition(coordinates);
        return this.entryAnchor.TransformPoint(localPos);
    }

    public GridCoordinateVO GetCoordinate(Vector3 worldPosition)
    {
        Vector3 localPos = this.entryAnchor.InverseTransformPoint(worldPosition);
        // Rounds to the nearest cell. For example, local (220, 270) gives x 220/150 ≈ 1.47 → 1 and
        // y 270/175 ≈ 1.54 → 2.
        int x = Mathf.RoundToInt(localPos.x / this.horizontalScale);
        int y = Mathf.RoundToInt(localPos.y / this.verticalScale);
        // Needs the grid field set by SetPlayer. Rounded coordinates outside the grid return null.
        if (this.grid.IsValidCoordinate(x, y))
        {
            return new GridCoordinateVO(x, y);
        }

        return null;
    }

    public Vector3 TransformToWorldPosition(Vector3 position)
    {
        return this.entryAnchor.TransformPoint(position);
    }

    public void SetPlayer(SuperSpellPlayer player)
    {
        this.owner = player;
        if (player != null)
        {
            // The grid is looked up per player from the grid model; passing null clears both owner
            // and grid.
            this.grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);
        }
        else
        {
            this.grid = null;
        }
    }

    public void Pool(AGridEntryVisualizer visualizer)
    {
        this.gridEntryPool.Pool(visualizer);
    }

    private void OnGridEntryAdded(SuperSpellPlayer player, IGridEntry entry)
    {
        if (player == this.owner)
        {
            CreateVisualizer(entry);
        }
    }

    private void OnGridEntryReplaced(ReplaceGridEntryVO vo)
    {
        // Replace signals are global too, so other players' entries are ignored.
        if (vo.Player == this.owner)
        {
            CreateVisualizer(vo.GridEntry);
        }
    }

    private void CreateVisualizer(IGridEntry entry)
    {
        AGridEntryVisualizer visualizer = this.gridEntryPool.Get(entry);
        visualizer.GridVisualizer = this;
        // Scale and rotation are reset because visualizers come from a pool. The back-reference
        // and shared model are assigned before SetData is called.
        visualizer.transform.localScale = Vector3.one;
        visualizer.transform.rotation = Quaternion.identity;
        visualizer.SetVisualizationModel(visualizationModel);
        visualizer.SetData(entry);
    }
}
