using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// Wraps a <c>IValue</c> that uses a delegate to modify the observed value before returning it.
	/// </summary>
	public class DelegateModifiedValue<T> : AIValueDecorator<T>
	{
		private readonly GetValueDelegate getValueDelegate;

		public DelegateModifiedValue(IValue<T> source, GetValueDelegate getValueDelegate)
			: base(source)
		{
			this.getValueDelegate = getValueDelegate;
		}


		protected override T GetValue()
		{
			// The source is read first and its current value passed in, so each read sees fresh
			// source data.
			return getValueDelegate(source.Value);
		}


		public delegate T GetValueDelegate(T value);
	}
}
