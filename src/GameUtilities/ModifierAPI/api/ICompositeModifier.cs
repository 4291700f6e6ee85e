using System.Collections.Generic;

namespace GameUtilities.ModifierAPI.api
{
	/// <summary>
	/// A modifier made of a list of modifiers that can be added and removed.
	/// </summary>
	public interface ICompositeModifier<T> : IModifier<T>, IList<IModifier<T>>
	{
	}
}
