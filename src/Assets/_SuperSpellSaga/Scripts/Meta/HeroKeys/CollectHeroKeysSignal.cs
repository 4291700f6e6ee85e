/*
 * Declares two payload-free signals: one requesting a hero key collection, one announcing it is
 * done.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.HeroKeys
{
	public class CollectHeroKeysSignal : Signal
	{
		public CollectHeroKeysSignal()
		{
		}
	}

	public class HeroKeysCollectedSignal : Signal
	{
		public HeroKeysCollectedSignal()
		{
		}
	}
}
