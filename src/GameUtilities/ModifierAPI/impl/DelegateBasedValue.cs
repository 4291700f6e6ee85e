/*
 * Produces its value by calling the stored delegate on every read, so the result can differ
 * between reads.
 */
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class DelegateBasedValue<T>: IValue<T>
	{
		private readonly GetValueDelegate getValueDelegate;

		public DelegateBasedValue(GetValueDelegate getValueDelegate)
		{
			this.getValueDelegate = getValueDelegate;
		}


		public T Value
		{
			get { return getValueDelegate(); }
		}


		public delegate T GetValueDelegate();
	}
}
