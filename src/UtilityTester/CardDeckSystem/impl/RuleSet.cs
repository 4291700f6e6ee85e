using System.Collections.Generic;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl
{
	/// <summary>
	/// Provides a set of rules.
	/// </summary>
	/// <typeparam name="TCard">Type of cards possible in a deck.</typeparam>
	public class RuleSet<TCard> : IRuleSet<IDeckRule<TCard>>, IDeckRule<TCard>
	{
		/// <summary>
		/// The rules within the rule set.
		/// </summary>
		public readonly IList<IDeckRule<TCard>> Rules;



		/// <summary>
		/// Creates a new rule set.
		/// </summary>
		public RuleSet()
		{
			Rules = new List<IDeckRule<TCard>>();
		}



		/// <summary>
		/// Returns true if and only if all <see cref="Rules"/> return true.
		/// </summary>
		/// <returns><c>true</c> if and only if all <see cref="Rules"/> return true.</returns>
		public bool AllowsCard(ICardDeck<TCard> deck, TCard card)
		{
			// An empty rule set allows every card. The loop stops at the first rule that refuses,
			// so later rules are not asked.
			foreach (var rule in Rules)
			{
				if (!rule.AllowsCard(deck, card))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true if and only if all <see cref="Rules"/> return true.
		/// </summary>
		/// <returns><c>true</c> if and only if all <see cref="Rules"/> return true.</returns>
		public bool IsFullfilled(ICardDeck<TCard> deck)
		{
			// This uses the same short-circuit. With no rules, any deck passes, even an empty one.
			foreach (var rule in Rules)
			{
				if (!rule.IsFullfilled(deck))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Tries to find the rule of a specific type.
		/// </summary>
		/// <typeparam name="TRuleType">The type of the rule to look for.</typeparam>
		/// <returns>The rule of same type if found, <c>null</c> otherwise.</returns>
		public TRuleType GetRule<TRuleType>() where TRuleType : IDeckRule<TCard>
		{
			foreach (var rule in Rules)
			{
				// Returns the first rule in list order whose type is TRuleType or derives from it.
				if (rule is TRuleType)
				{
					return (TRuleType)rule;
				}
			}
			// This is null when TRuleType is a class and no rule matches.
			return default(TRuleType);
		}

		/// <summary>
		/// Gets an enumerator for all defined rules.
		/// </summary>
		public IEnumerator<IDeckRule<TCard>> GetEnumerator()
		{
			return Rules.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
