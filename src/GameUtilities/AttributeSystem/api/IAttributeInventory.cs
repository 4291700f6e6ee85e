/*
 * Declares an enumerable store of attributes by type, filled from a type and starting float or a
 * ready AttributeVO, and read as the VO or just its value.
 */
using System.Collections.Generic;
using GameUtilities.AttributeSystem.VOs;

namespace GameUtilities.AttributeSystem.api
{
	/// <summary>
	/// Holds attributes, one for each attribute type.
	/// </summary>
	public interface IAttributeInventory : IEnumerable<AttributeVO>
	{
		bool HasAttribute(IAttributeType type);

		void AddAttribute(IAttributeType type, float initialValue);

		void AddAttribute(AttributeVO attribute);

		AttributeVO GetAttribute(IAttributeType type);

		IAttributeValue GetAttributeValue(IAttributeType type);
	}
}
