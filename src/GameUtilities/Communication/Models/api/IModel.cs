namespace GameUtilities.Communication.Models.api
{
	/// <summary>
	/// Marks a model that can be bound in a context and found through the models registry.
	/// </summary>
	public interface IModel
	{
	}
}
