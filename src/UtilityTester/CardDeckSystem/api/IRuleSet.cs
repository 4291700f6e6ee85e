using System.Collections.Generic;

namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A set of rules.
	/// </summary>
	/// <typeparam name="TRule">The type of the rules.</typeparam>
	public interface IRuleSet<TRule> : IEnumerable<TRule>
	{
		/// <summary>
		/// Returns the first rule of the type <typeparamref name="TRuleType"/>.
		/// </summary>
		TRuleType GetRule<TRuleType>() where TRuleType : TRule;
	}
}
