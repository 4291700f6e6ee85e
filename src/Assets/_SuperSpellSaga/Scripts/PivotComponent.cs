/*
 * At Awake, registers this object's transform in PivotDatabase under the name set in the
 * inspector.
 */
using _SuperSpellSaga.Scripts.Helpers;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts
{
	public class PivotComponent : MonoBehaviour
	{
		[SerializeField]
		private string pivotName;

		private void Awake()
		{
			PivotDatabase.UseAsPivot(transform, pivotName);
		}
	}
}
