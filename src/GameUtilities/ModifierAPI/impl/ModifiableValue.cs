using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// Wraps a base value, which can't change directly, with modifiers that are applied on the base value in
	/// order to compute a temporary value.
	/// 
	/// This value wrapper can be used to implement a overridable value. With that any component can
	/// modify the result value without changing the actual computation of the correct value.
	/// </summary>
	public class ModifiableValue<TValue> : IModifiableValue<TValue>
	{
		private TValue currentValue;


		public ModifiableValue(TValue baseValue)
		{
			BaseValue = baseValue;
			currentValue = baseValue;
			Modifier = new SimpleCompositeModifier<TValue>();
		}


		public static implicit operator TValue(ModifiableValue<TValue> value)
		{
			return value.Value;
		}

		/// <summary>
		/// Each read re-runs the whole modifier chain; OnValueChanged fires only from a read, not
		/// when a modifier is added.
		/// </summary>
		public TValue Value
		{
			get
			{
				return CalculateFinalValue();
			}
		}

		public TValue BaseValue { get; private set; }

		public ICompositeModifier<TValue> Modifier { get; private set; }

		public void ResetModifiers()
		{
			// Replaces the composite, so references to the old Modifier no longer affect this
			// value; recalculating reports the return to BaseValue, e.g. 15 back to 10.
			Modifier = new SimpleCompositeModifier<TValue>();
			CalculateFinalValue();
		}


		protected virtual void OnValueChanged(TValue value)
		{ }

		private TValue CalculateFinalValue()
		{
			var finalValue = Modifier.Modify(BaseValue);
			if (!finalValue.Equals(currentValue))
			{
				currentValue = finalValue;
				OnValueChanged(finalValue);
			}

			return finalValue;
		}
	}
}
