using UtilityTester.CardDeckSystem.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api
{
	/// <summary>
	/// A deck of spell cards.
	/// </summary>
	public interface ISpellCardDeck : ICardDeck<ISpellCard>
	{
	}
}
