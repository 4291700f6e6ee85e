/*
 * Immutable identifier for a kind of attribute; the inventory keys on Id alone, so Name plays no
 * part in lookups.
 */
namespace GameUtilities.AttributeSystem.impl
{
	public class AttributeType
		: GameUtilities.AttributeSystem.api.IAttributeType
	{
		public AttributeType(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}
	}
}
