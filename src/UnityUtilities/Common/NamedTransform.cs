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

		/// <summary>
		/// Unbinds the name only while it still maps to this transform, so a newer instance that
		/// bound the same name stays found.
		/// </summary>
		private void OnDestroy()
		{
			if (ReferenceEquals(NamedSingletonRegistry<Transform>.Get(instanceName), transform))
			{
				NamedSingletonRegistry<Transform>.Unbind(instanceName);
			}
		}
	}
}
