/*
 * Stores at most one attribute per type, keyed only by the type's Id, so two type objects that
 * share an Id share one slot. Lookups return null for a type with no entry.
 */
using System.Collections.Generic;
using GameUtilities.AttributeSystem.api;
using GameUtilities.AttributeSystem.VOs;

namespace GameUtilities.AttributeSystem.impl
{
	public class AttributeInventory : IAttributeInventory
	{
		private readonly IDictionary<int, AttributeVO> attributes;

		public AttributeInventory()
		{
			attributes = new Dictionary<int, AttributeVO>();
		}

		public bool HasAttribute(IAttributeType type)
		{
			return attributes.ContainsKey(type.Id);
		}

		public void AddAttribute(IAttributeType type, float initialValue)
		{
			AddAttribute(new AttributeVO(type, new AttributeValue(initialValue)));
		}

		public void AddAttribute(AttributeVO attribute)
		{
			// Indexer assignment replaces any entry already stored under the same Id instead of
			// throwing.
			attributes[attribute.Type.Id] = attribute;
		}

		public AttributeVO GetAttribute(IAttributeType type)
		{
			AttributeVO result;
			// The result of TryGetValue is ignored: a missing Id leaves result null, and that null
			// is returned.
			attributes.TryGetValue(type.Id, out result);
			return result;
		}

		public IAttributeValue GetAttributeValue(IAttributeType type)
		{
			AttributeVO result;

			if (attributes.TryGetValue(type.Id, out result))
			{
				return result.Attribute;
			}

			return null;
		}

		public IEnumerator<AttributeVO> GetEnumerator()
		{
			// The order follows the dictionary's own ordering, which is not specified.
			return attributes.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
