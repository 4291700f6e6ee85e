namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// What the store hands over with a completed purchase: the store's name and its receipt
	/// payload, both sent on to the backend for verification.
	/// </summary>
	public class IAPData
	{
		public string Store { get; set; }

		public string Payload { get; set; }
	}
}
