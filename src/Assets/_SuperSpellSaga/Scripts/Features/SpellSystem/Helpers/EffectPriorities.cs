/*
 * Integer effect priorities. Heal, FlatBuff and Pierce share the value 1, so priority alone does
 * not tell them apart. Literals such as 01 are plain decimal in C#.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public static class EffectPriorities
	{
		public const int Damage 		= 00;
		public const int Heal 			= 01;
        public const int FlatBuff 		= 01;

        public const int ReflectDamage  = 100;
        public const int Shield         = 80;
		public const int OneTimeShield 	= 79;

        public const int Pierce 		= 01;

		public const int Rain 			= 101;
	}
}
