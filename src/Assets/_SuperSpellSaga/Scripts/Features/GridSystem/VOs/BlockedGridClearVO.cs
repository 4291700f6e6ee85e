using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Immutable pair of a player and the grid entries belonging to a blocked-grid clear. The
	/// sequence is stored as given and is not enumerated here.
	/// </summary>
	public class BlockedGridClearVO
	{
		#region Variables

		public readonly SuperSpellPlayer Player;
		public readonly IEnumerable<IGridEntry> GridEntries;

		#endregion
		
		#region Constructors

		public BlockedGridClearVO(SuperSpellPlayer player, IEnumerable<IGridEntry> gridEntries)
		{
			Player = player;
			GridEntries = gridEntries;
		}

		#endregion
	}
}
