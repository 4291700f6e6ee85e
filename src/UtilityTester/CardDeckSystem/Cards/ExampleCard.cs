using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.Cards {
    /// <summary>
    /// The first and just simple icard implementation
    /// </summary>
    public class ExampleCard : ACard {

        /// <summary>
        /// Adds nothing to ACard; equality and hashing come from the Id.
        /// </summary>
        public ExampleCard(int id) : base(id) {
        }
    }
}
