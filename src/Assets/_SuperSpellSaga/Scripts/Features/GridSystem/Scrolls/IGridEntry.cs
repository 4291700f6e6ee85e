/*
 * Contract for an item placed on a game grid: its id, owning grid, coordinates, on-grid flag,
 * attachment, event signal and creation tick.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls {
	public interface IGridEntry {
		ObscuredInt Id { get; }
		IGameGrid Grid { get; }
		GridCoordinateVO Coordinates { get; }
		ObscuredBool IsOnGrid { get; }
		IGridEntryAttachment Attachment { get; }
		/// <summary>
		/// Subscribers to this signal receive IGridEntryEventVO events raised for this entry.
		/// </summary>
		ISignal<IGridEntryEventVO> EventSignal { get; }
		ObscuredInt CreationTick { get; }
	}
}
