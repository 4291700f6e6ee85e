/*
 * Spell card deck type: the generic card deck over spell cards, exposed through the spell deck
 * interface with no added members.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using UtilityTester.CardDeckSystem.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck
{
	public class SpellCardDeck : CardDeck<ISpellCard>, ISpellCardDeck
	{
	}
}
