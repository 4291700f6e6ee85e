/*
 * Declares a source that turns one grid wave description into the sequence of entry spawn
 * descriptions for that wave.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers
{
	public interface ICardWaveProvider
	{
		IEnumerable<GridEntrySpawnVO> GetWaveCards(GridWaveVO waveVo);
	}
}
