namespace GameUtilities.Communication.Services.api
{
	/// <summary>
	/// Marks a service that can be bound in a context and found through the services registry.
	/// </summary>
	public interface IService
	{
	}
}
