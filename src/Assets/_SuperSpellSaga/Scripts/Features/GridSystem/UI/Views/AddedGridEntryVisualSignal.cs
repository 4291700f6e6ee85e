/*
 * Declares a typed signal whose dispatches carry an IGridEntry to every listener subscribed to it.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using UnityUtilities.Communication.Signals.impl;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
	public class AddedGridEntryVisualSignal : Signal<IGridEntry>
	{
	}
}
