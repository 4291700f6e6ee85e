namespace GameUtilities.AttributeSystem.api
{
	/// <summary>
	/// The kind of an attribute, identified by its id.
	/// </summary>
	public interface IAttributeType
	{
		int Id { get; }

		string Name { get; }
	}
}
