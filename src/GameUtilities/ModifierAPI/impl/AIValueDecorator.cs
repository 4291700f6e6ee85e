/*
 * Base for values derived from another value: Value calls GetValue on every read, with no caching.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public abstract class AIValueDecorator<T> : IValue<T>
	{
		protected readonly IValue<T> source;


		protected AIValueDecorator(IValue<T> source)
		{
			this.source = source;
		}

		public T Value
		{
			get { return GetValue(); }
		}
		protected abstract T GetValue();

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
