/*
 * Pairs an attribute type with its value so both travel together; both are set once in the
 * constructor and are read-only outside.
 */
namespace GameUtilities.AttributeSystem.VOs
{
	using GameUtilities.AttributeSystem.api;

	public class AttributeVO
	{
		public AttributeVO(IAttributeType type, IAttributeValue attribute)
		{
			Type = type;
			Attribute = attribute;
		}

		public IAttributeType Type
		{
			get;
			private set;
		}

		public IAttributeValue Attribute
		{
			get;
			private set;
		}
	}
}
