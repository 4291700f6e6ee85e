/*
 * Collects disposables in a set so each is held once, and disposes all of them in one call, then
 * empties itself so it can be filled again.
 */
using System;
using System.Collections.Generic;

namespace GameUtilities.Common.Disposables
{
	public class CompositeDisposable : IDisposable, IEnumerable<IDisposable>
	{
		private readonly HashSet<IDisposable> disposables;




		public CompositeDisposable()
		{
			this.disposables = new HashSet<IDisposable>();
		}



		public void Attach(IDisposable disposable)
		{
			// Attaching an item that is already held does nothing.
			this.disposables.Add(disposable);
		}

		public void Detach(IDisposable disposable)
		{
			this.disposables.Remove(disposable);
		}



		public IEnumerator<IDisposable> GetEnumerator()
		{
			return this.disposables.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Dispose()
		{
			// If one item's Dispose throws, the loop stops, later items stay undisposed and the
			// set is not cleared.
			foreach (var disposable in disposables)
			{
				disposable.Dispose();
			}

			this.disposables.Clear();
		}
	}
}
