using System.Collections.Generic;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl
{
	/// <summary>
	/// Provides a set of rules.
	/// </summary>
	/// <typeparam name="T">Type of cards possible in a deck.</typeparam>
	public class GRuleSet<T> : IGRuleSet<T> where T : ICard
	{
		/// <summary>
		/// The rules within the rule set.
		/// </summary>
		public readonly IList<IGDeckRule<T>> Rules;



		/// <summary>
		/// Creates a new rule set.
		/// </summary>
		public GRuleSet()
		{
			Rules = new List<IGDeckRule<T>>();
		}



		/// <summary>
		/// Returns true if and only if all <see cref="Rules"/> return true.
		/// </summary>
		/// <returns><c>true</c> if and only if all <see cref="Rules"/> return true.</returns>
		public bool AllowsCard(IGCardDeck<T> deck, T card)
		{
			// With no rules, every card is allowed. The first refusing rule ends the check.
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
		public bool IsFullfilled(IGCardDeck<T> deck)
		{
			// With no rules, every deck passes, including an empty one. The check stops at the
			// first unfulfilled rule.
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
		public TRuleType GetRule<TRuleType>() where TRuleType : IGDeckRule<T>
		{
			foreach (var rule in Rules)
			{
				// The first match in list order wins, and subclasses of TRuleType match as well.
				if (rule is TRuleType)
				{
					return (TRuleType)rule;
				}
			}
			// This is null for class rule types when nothing matches.
			return default(TRuleType);
		}
	}
}
