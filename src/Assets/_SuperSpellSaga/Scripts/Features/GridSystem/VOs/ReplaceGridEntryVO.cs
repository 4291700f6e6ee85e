using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Mutable holder naming a player, a grid coordinate and the entry meant to go there; all three
	/// are public fields with no checks.
	/// </summary>
	public class ReplaceGridEntryVO
	{
		public SuperSpellPlayer Player;
		public GridCoordinateVO Coordinates;
		public IGridEntry GridEntry;
	}
}
