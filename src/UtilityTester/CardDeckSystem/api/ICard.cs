namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// Marks a card that can be put into a deck.
	/// </summary>
	public interface ICard
	{
	}
}
