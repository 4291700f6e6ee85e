using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.Serialization;
using UnityUtilities.Extensions;
using UnityUtilities.UI.api;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    /// <summary>
    /// A view of an <see cref="IGridEntry"/>, which renders all data related to a specific <see cref="IGridEntry"/>
    /// using a specific <see cref="ARenderer{T}"/>. This Visualizer visualizes the data of the <see cref="IGridEntry"/>
    /// </summary>
    public abstract class AGridEntryVisualizer : ARendererComponent<IGridEntry>
    {
        [SerializeField, FormerlySerializedAs("foreground")] private Transform foregroundAnchor;
        [SerializeField, FormerlySerializedAs("background")] private Transform backgroundAnchor;
        [SerializeField] protected GridEntryAnimator animator;

        /// <summary>
        /// The GameObject that represents the Foreground Graphics of this Element
        /// </summary>
        public Transform ForegroundAnchor { get { return this.foregroundAnchor; } }
        public GridEntryAnimator Animator { get { return this.animator; } }
        /// <summary>
        /// The GameObject that represents the Background Graphics of this Element
        /// </summary>
        public Transform BackgroundAnchor { get { return this.backgroundAnchor; } }

        /// <summary>
        /// The IGridEntry that this Visualizer is visualizing
        /// </summary>
        public IGridEntry GridEntry { get; private set; }
        public GridVisualizer GridVisualizer { get; set; }

        /// <summary>
        /// The data model that defines how this GridEntryVisualizer should
        /// position itself and setting its size.
        /// </summary>
        protected GridVisualizationModel visualizationModel { get; private set; }

        /// <summary>
        /// Sets the <see cref="IGridEntry"/> that this <see cref="AGridEntryVisualizer"/> should
        /// visualize
        /// </summary>
        /// <param name="data">The data to be displayed</param>
        public override void SetData(IGridEntry data)
        {
            this.GridEntry = data;
            // Subscribes so that spawn, move and destroy events from the entry reach the handlers
            // below.
            this.GridEntry.EventSignal.AddListener(this.OnEntryEventOccured);

            // Passing true includes inactive children, so disabled child renderers also get the
            // entry. The result also contains this component's own renderers.
            foreach (var visualizer in GetComponentsInChildren<IRenderer<IGridEntry>>(true))
            {
                // Skips this component itself. Calling SetData on itself would recurse until the
                // stack overflows.
                if (!ReferenceEquals(visualizer, this))
                {
                    visualizer.SetData(this.GridEntry);
                }
            }
        }

        /// <summary>
        /// Sets the <see cref="GridVisualizationModel"/> that defines how this visualizer should
        /// position itself through its coordinates in the grid as well as accumulative scaling during movements.
        /// </summary>
        /// <param name="model">A <see cref="GridVisualizationModel"/> containing the sizing and offset parameters for this visualizer.</param>
        public void SetVisualizationModel(GridVisualizationModel model)
        {
            this.visualizationModel = model;
        }

        /// <summary>
        /// Handles any Event the <see cref="IGridEntry"/> dispatches
        /// </summary>
        /// <param name="eventVo">a VO containing information regarding the specific event type the Entry has dispatched</param>
        private void OnEntryEventOccured(IGridEntryEventVO eventVo)
        {
            // Event types other than these three are ignored. Each cast assumes the VO class
            // matches its event type, and a mismatch throws InvalidCastException.
            switch (eventVo.EventType)
            {
                case EGridEntryEventTypes.Spawn:
                    this.OnEntrySpawn((GridEntrySpawnEventVO) eventVo);
                    break;
                case EGridEntryEventTypes.Move:
                    this.OnEntryMove((GridEntryMoveEventVO) eventVo);
                    break;
                case EGridEntryEventTypes.Destroy:
                    this.OnEntryDestroy((GridEntryDestroyEventVO) eventVo);
                    break;
            }
        }

        /// <summary>
        /// A method called when the <see cref="IGridEntry"/> this Visualizer visualizes spawns.
        /// </summary>
        protected virtual void OnEntrySpawn(GridEntrySpawnEventVO eventVo)
        {
        }

        /// <summary>
        /// A method called when the <see cref="IGridEntry"/> this Visualizer visualizes is destroyed.
        /// </summary>
        protected virtual void OnEntryDestroy(GridEntryDestroyEventVO eventVo)
        {
        }

        /// <summary>
        /// A method called when the <see cref="IGridEntry"/> this Visualizer visualizes moves.
        /// </summary>
        protected virtual void OnEntryMove(GridEntryMoveEventVO eventVo)
        {
        }

        /// <summary>
        /// Pools this GridEntryVisualizer into its respective GridVisualizer, or destroys it if there is none
        /// </summary>
        public void Pool()
        {
            // Without an owning GridVisualizer there is no pool to return to, so the GameObject is
            // destroyed instead of reused.
            if (this.GridVisualizer != null)
            {
                this.GridVisualizer.Pool(this);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// An abstract version of an <see cref="AGridEntryVisualizer"/>, providing an interface to bind <see cref="IGridEntryAttachment"/> as the
    /// data for the Visualizer
    /// </summary>
    /// <typeparam name="T">The specific type of <see cref="IGridEntryAttachment"/> that this Visualizer visualizes</typeparam>
    public abstract class AGridEntryVisualizer<T> : AGridEntryVisualizer
        where T: class, IGridEntryAttachment
    {
        [SerializeField] protected ConfigureableTransformShake shaker;

        /// <summary>
        /// The <see cref="IGridEntry.Attachment"/> of the <see cref="IGridEntry"/> this Visualizer currently visualizes
        /// </summary>
        public T Attachment { get; private set; }

        /// <summary>
        /// Sets the <see cref="IGridEntry"/> with its <see cref="IGridEntry.Attachment"/> that this <see cref="AGridEntryVisualizer{T}"/> should
        /// visualize
        /// </summary>
        /// <param name="data">The data to be displayed</param>
        public sealed override void SetData(IGridEntry data)
        {
            // Runs first so GridEntry is set and child renderers have the entry before the
            // attachment is bound.
            base.SetData(data);
            // The entry's attachment must be a T. Otherwise `as` yields null and the base
            // SetAttachment fails when it reaches the dispatcher.
            this.Attachment = data.Attachment as T;
            this.SetAttachment(this.Attachment);
        }

        /// <summary>
        /// A method called whenever the attachment this Visualizer visualizes should be updated
        /// </summary>
        protected virtual void SetAttachment(T attachment)
        {
            // Overrides must call this base method, or chain selection, deselection and cast
            // events no longer reach this visualizer.
            this.Attachment.InteractionEventDispatcher.AddedToSpellChainSignal.AddListener(this.OnAddedToSpellChain);
            this.Attachment.InteractionEventDispatcher.RemovedFromSpellChainSignal.AddListener(this.OnRemovedFromSpellChain);
            this.Attachment.InteractionEventDispatcher.CastSignal.AddListener(this.OnCast);
        }

        protected virtual void OnAddedToSpellChain(ISpellChain spellChain)
        {
            // The special selection flag is set only when this entry is the first entry of the
            // chain.
            this.animator.SetSelected(true, spellChain.First.Equals(this.Attachment.GridEntry));
            this.shaker.StartShaking();
        }

        /// <summary>
        /// Undoes OnAddedToSpellChain. SetSelected(false) also clears the special selection flag
        /// through its default argument.
        /// </summary>
        protected virtual void OnRemovedFromSpellChain()
        {
            this.shaker.StopShaking();
            this.animator.SetSelected(false);
        }

        /// <summary>
        /// Empty hook that subclasses override to react to a cast of the chain.
        /// </summary>
        protected virtual void OnCast(ISpellChain spellChain, ObscuredInt executionTurn)
        {
        }
    }
}
