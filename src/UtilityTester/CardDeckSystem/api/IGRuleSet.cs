namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A set of rules, followed by a deck that follows all of them.
	/// </summary>
	public interface IGRuleSet<T> : IGDeckRule<T> where T : ICard
	{
		/// <summary>
		/// Returns the first rule of the type <typeparamref name="TRuleType"/>.
		/// </summary>
		TRuleType GetRule<TRuleType>() where TRuleType : IGDeckRule<T>;
	}
}
