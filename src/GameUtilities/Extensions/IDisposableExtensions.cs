/*
 * Chains disposables: a plain disposable is first wrapped with the attachment in a new composite,
 * while an existing composite gets the attachment added and is returned itself.
 */
using System;
using GameUtilities.Common.Disposables;

namespace GameUtilities.Extensions
{
	public static class IDisposableExtensions
	{
		public static IDisposable Attach(this IDisposable disposable, IDisposable attachment)
		{
			var composite = disposable as CompositeDisposable;
			if (composite == null)
			{
				composite = new CompositeDisposable();
				composite.Attach(disposable);
			}

			composite.Attach(attachment);

			return composite;
		}
	}
}
