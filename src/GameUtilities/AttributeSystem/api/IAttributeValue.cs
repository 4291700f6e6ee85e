using GameUtilities.ModifierAPI.api;

namespace GameUtilities.AttributeSystem.api
{
	/// <summary>
	/// The value of an attribute: a flat value times a percentual factor.
	/// </summary>
	public interface IAttributeValue
	{
		IModifiableValue<float> FlatValue { get; }

		IModifiableValue<float> PercentualValue { get; }

		float Value { get; }
	}
}
