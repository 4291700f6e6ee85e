/*
 * A grid entry pairs an id with a grid and one attachment, and tracks its coordinates, its on-grid
 * flag and its creation tick. Spawn, UpdateCoordinate and Destroy each update this state and then
 * dispatch the given event through EventSignal. Spawn attaches the attachment before dispatching,
 * while Destroy dispatches before detaching, so listeners in both cases see the attachment still
 * bound. Equality and hashing use only the id.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl
{
	public class GridEntry : IGridEntry, IDisposable
	{
		public GridEntry(ObscuredInt id, IGameGrid grid, IGridEntryAttachment attachment)
		{
			this.Id         = id;
			this.Grid       = grid;
			// The entry is not on the grid until Spawn runs, and Coordinates keeps its default
			// value until then.
			this.IsOnGrid   = false;
			this.Attachment = attachment;
		}

		#region Properties

		public ObscuredInt                           Id             { get; private set; }
		public GridCoordinateVO                      Coordinates    { get; private set; }
		public IGameGrid                             Grid           { get; private set; }
		public ObscuredBool                          IsOnGrid       { get; private set; }
		public ObscuredInt                           CreationTick   { get; private set; }
		public IGridEntryAttachment                  Attachment     { get; private set; }
		public ISignal<IGridEntryEventVO>            EventSignal { get { return this.eventSignal; } }

		private readonly Signal<IGridEntryEventVO> eventSignal = new Signal<IGridEntryEventVO>();

		#endregion

		#region Interface Members

		public void SetCreationTick(ObscuredInt tick)
		{
			this.CreationTick = tick;
		}

		public void Spawn(GridEntrySpawnEventVO eventVo)
		{
			this.IsOnGrid   = true;
			this.Coordinates = eventVo.Coordinates;
			this.Attachment.AttachTo(this);
			this.eventSignal.Dispatch(eventVo);
		}

		public void UpdateCoordinate(GridEntryMoveEventVO eventVo)
		{
			this.Coordinates = eventVo.NewCoordinate;
			this.eventSignal.Dispatch(eventVo);
		}

		public void Destroy(GridEntryDestroyEventVO eventVo)
		{
			this.IsOnGrid  = false;
			// The event is dispatched while the attachment is still attached, because DetachFrom
			// then unlinks the entry and clears the attachment's interaction listeners.
			this.eventSignal.Dispatch(eventVo);
			this.Attachment.DetachFrom(this);
		}

		public void Dispose()
		{
			this.IsOnGrid = false;
			// Only listeners of this entry's own signal are cleared; the attachment is not
			// detached here.
			this.eventSignal.ClearListeners();
		}

		public override bool Equals(object obj)
		{
			IGridEntry sourceEntry = obj as IGridEntry;
			// Any IGridEntry with the same id counts as equal, even a different instance.
			return sourceEntry != null && sourceEntry.Id == this.Id;
		}

		public override int GetHashCode()
		{
			return this.Id;
		}

		#endregion
	}
}
