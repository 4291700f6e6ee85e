namespace GameUtilities.ModifierAPI.api
{
	/// <summary>
	/// Changes a value into another value of the same type.
	/// </summary>
	public interface IModifier<T>
	{
		T Modify(T value);
	}
}
