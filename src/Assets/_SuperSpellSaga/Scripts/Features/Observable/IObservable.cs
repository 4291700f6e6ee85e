/*
 * Declares listener subscription where each listener gets two T values. This type hides
 * System.IObservable<T> inside this namespace.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.Observable
{
	public interface IObservable<T> 
	{
		void Subscribe(Action<T, T> listener);
		void Unsubscribe(Action<T, T> listener);
	}
}
