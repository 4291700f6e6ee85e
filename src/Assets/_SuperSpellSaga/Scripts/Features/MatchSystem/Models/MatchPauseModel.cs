/*
 * The match counts as paused while at least one anchor object is in the set; adding one anchor
 * twice still needs only one removal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
	public class MatchPauseModel : IMatchPauseModel
	{
		public readonly HashSet<object> PauseAnchors = new HashSet<object>();
		public bool IsPaused => PauseAnchors.Count > 0;
	}
}
