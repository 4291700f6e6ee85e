namespace GameUtilities.ModifierAPI.api
{
	/// <summary>
	/// A value that can be read.
	/// </summary>
	public interface IValue<T>
	{
		T Value { get; }
	}
}
