/*
 * Mutable value holder that converts implicitly to and from T.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class SimpleValue<T> : IValue<T>
	{
		public SimpleValue(T value)
		{
			Value = value;
		}

		public static implicit operator T(SimpleValue<T> value)
		{
			return value.Value;
		}
		/// <summary>
		/// Each conversion from a raw T allocates a new SimpleValue.
		/// </summary>
		public static implicit operator SimpleValue<T>(T value)
		{
			return new SimpleValue<T>(value);
		}


		public T Value { get; set; }

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
