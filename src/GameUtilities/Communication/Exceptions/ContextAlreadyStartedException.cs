using System;
using GameUtilities.Communication.Configs.impl;

namespace GameUtilities.Communication.Exceptions
{
    /// <summary>
    /// Thrown when trying to configure a context after it has been started.
    /// </summary>
    public class ContextAlreadyStartedException : Exception
	{
		/// <summary>
		/// Creates a new exception instance.
		/// </summary>
		/// <param name="context">The context that caused this exception.</param>
		public ContextAlreadyStartedException(GameContext context)
			: base(string.Format("The context '{0}' has already been started!", context.GetType().Name))
		{ }
	}
}
