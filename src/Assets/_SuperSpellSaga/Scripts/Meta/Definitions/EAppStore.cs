/*
 * App store choice, marked Serializable; GooglePlayStore is 0, the default.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
	[Serializable]
	public enum EAppStore
	{
		GooglePlayStore,
		AppleStore
	}
}
