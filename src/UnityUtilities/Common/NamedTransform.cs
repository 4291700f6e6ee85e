using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace UnityUtilities.Common
{
	public class NamedTransform : MonoBehaviour
	{
		public string InstanceName => instanceName;

		[SerializeField]
		private string instanceName = default;


		/// <summary>
		/// Registers this transform under instanceName in Awake, so lookups made earlier will not
		/// find it.
		/// </summary>
		private void Awake()
		{
			NamedSingletonRegistry<Transform>.Bind( instanceName, transform );
		}
	}
}
