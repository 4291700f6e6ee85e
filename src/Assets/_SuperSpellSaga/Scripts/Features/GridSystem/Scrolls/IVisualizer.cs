using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	/// <summary>
	/// A visual that is attached to an anchor and detached again.
	/// </summary>
	public interface IVisualizer
	{
		void AttachTo(Transform anchor);

		void Detach();
	}
}
