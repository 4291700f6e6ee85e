/*
 * Combines a flat modifiable amount with a multiplier that starts at 1, and reports their product
 * clamped at 0 and rounded to a whole number.
 */
using System;
using GameUtilities.AttributeSystem.api;
using GameUtilities.ModifierAPI.api;
using GameUtilities.ModifierAPI.impl;

namespace GameUtilities.AttributeSystem.impl
{
	public class AttributeValue : IAttributeValue
	{
		private readonly ModifiableValue<float> flatValue;
		private readonly ModifiableValue<float> percentualValue;

		public AttributeValue()
			: this(0)
		{
		}

		public AttributeValue(float initialValue)
		{
			flatValue = new ModifiableValue<float>(initialValue);
			// The multiplier starts at 1, so a fresh value reports just its flat amount.
			percentualValue = new ModifiableValue<float>(1.0f);
		}

		public IModifiableValue<float> FlatValue
		{
			get
			{
				return flatValue;
			}
		}

		public IModifiableValue<float> PercentualValue
		{
			get
			{
				return percentualValue;
			}
		}

		public virtual float Value
		{
			get
			{
				// Example: flat 10 times 1.25 gives 12.5, which Math.Round takes to the even 12;
				// 13.5 gives 14, and any negative product reports 0.
				var value = flatValue.Value * percentualValue.Value;

				// Round to the nearest whole number, and do not let it fall below 0
				return (float)System.Math.Round(System.Math.Max(0, value));
			}
		}
	}
}
