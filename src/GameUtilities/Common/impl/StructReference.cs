/*
 * Wraps a struct in a class so several holders share and update one value; implicit conversions
 * let it stand in for T in both directions.
 */
namespace GameUtilities.Common.impl
{
	public class StructReference<T>
		where T : struct
	{
		private T value;

		public StructReference(T value)
		{
			this.value = value;
		}


		public static implicit operator T(StructReference<T> reference)
		{
			return reference.GetValue();
		}

		public static implicit operator StructReference<T>(T value)
		{
			return new StructReference<T>(value);
		}


		public void SetValue(T value)
		{
			this.value = value;
		}

		public T GetValue()
		{
			return this.value;
		}
	}
}
