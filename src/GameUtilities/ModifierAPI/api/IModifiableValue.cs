namespace GameUtilities.ModifierAPI.api
{
	/// <summary>
	/// A value computed from a base value by a composite modifier.
	/// </summary>
	public interface IModifiableValue<T> : IValue<T>
	{
		/// <summary>
		/// The value before any modifier is applied.
		/// </summary>
		T BaseValue { get; }

		/// <summary>
		/// The modifiers applied to <see cref="BaseValue"/>.
		/// </summary>
		ICompositeModifier<T> Modifier { get; }

		/// <summary>
		/// Removes all modifiers.
		/// </summary>
		void ResetModifiers();
	}
}
