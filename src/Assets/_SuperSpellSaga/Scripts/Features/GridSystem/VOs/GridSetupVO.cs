using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Immutable setup data for a grid: the creator used to build it and how many cards a wave
	/// holds.
	/// </summary>
	public class GridSetupVO
	{
		#region Variables

		public readonly IGridCreator GridCreator;
		public readonly ObscuredInt WaveCardCount;
		
		#endregion
		
		#region Constructors

		public GridSetupVO(IGridCreator gridCreator, ObscuredInt waveCardCount)
		{
			GridCreator = gridCreator;

			WaveCardCount = waveCardCount;
		}

		#endregion
	}
}
