namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	/// <summary>
	/// Makes a new visualizer on each call; the caller owns it.
	/// </summary>
	public interface IVisualizerFactory
	{
		IVisualizer CreateVisualizer();
	}
}
