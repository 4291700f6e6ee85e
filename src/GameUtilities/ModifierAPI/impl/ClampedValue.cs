using GameUtilities.Math;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// Bounds a source value to a range read at each access.
	/// </summary>
	public class ClampedValue<T> : AIValueDecorator<T>
		where T : System.IComparable<T>
	{
		/// <summary>
		/// Public and mutable; a change applies from the next read of Value.
		/// </summary>
		public T Minimum;
		public T Maximum;


		public ClampedValue(IValue<T> source, T minimum, T maximum)
			: base(source)
		{
			Minimum = minimum;
			Maximum = maximum;
		}

		protected override T GetValue()
		{
			return MathExtensions.Clamp(source.Value, Minimum, Maximum);
		}
	}
}
