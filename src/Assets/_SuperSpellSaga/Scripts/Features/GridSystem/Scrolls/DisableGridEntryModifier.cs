/*
 * A modifier that carries only an id and a visualizer factory and changes nothing when attached.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class DisableGridEntryModifier : AGridEntryModifier
	{
		public DisableGridEntryModifier(ObscuredInt modifierId, IVisualizerFactory visualizerFactory)
			: base(modifierId, visualizerFactory)
		{
		}
	}
}
