using CodeStage.AntiCheat.ObscuredTypes;

using System;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Serializable record of one wave for a player: its index and the number of cards in it.
	/// </summary>
	[Serializable]
	public class GridWaveVO
	{
		public SuperSpellPlayer Player { get; private set; }

		public ObscuredInt WaveIndex { get; private set; }
		
		/// <summary>
		/// This is the only property settable from outside, so a wave's card count can change after
		/// creation while its player and index cannot.
		/// </summary>
		public ObscuredInt CardAmount { get; set; }

		public static GridWaveVO Create(SuperSpellPlayer player, ObscuredInt waveIndex, ObscuredInt cardAmount)
		{
			return new GridWaveVO
			{
				WaveIndex =  waveIndex,
				CardAmount = cardAmount,
				Player = player
			};
		}
		
		/// <summary>
		/// Makes a separate copy, so changing CardAmount on the copy leaves the source unchanged;
		/// the Player reference is shared by both.
		/// </summary>
		public static GridWaveVO Create(GridWaveVO gridWaveVo)
		{
			return new GridWaveVO
			{
				WaveIndex = gridWaveVo.WaveIndex,
				CardAmount = gridWaveVo.CardAmount,
				Player = gridWaveVo.Player
			};
		}
	}
}
