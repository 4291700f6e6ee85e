using System;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	/// <summary>
	/// A Modifier that gets automatically disabled after a certain time has passed.
	/// 
	/// After it has reached its lifetime, it will just return the input value and does nothing else.
	/// </summary>
	public class TimedModifier<T> : IModifier<T>
	{
		private readonly DateTime endTimestamp;
		private readonly IModifier<T> modifier;

		private bool isActive;


		public TimedModifier(IModifier<T> modifier, TimeSpan lifeTime)
		{
			this.modifier = modifier;

			// Uses the wall clock, so paused or scaled game time does not extend the lifetime.
			endTimestamp = DateTime.Now.Add(lifeTime);
			isActive = true;

			CheckExpiration();
		}

		public T Modify(T value)
		{
			if (CheckExpiration())
			{
				return modifier.Modify(value);
			}

			return value;
		}


		/// <summary>
		/// Once expired the flag never resets, even if the clock is set back.
		/// </summary>
		private bool CheckExpiration()
		{
			if (isActive && DateTime.Now > endTimestamp)
			{
				isActive = false;
			}
			return isActive;
		}
	}
}
