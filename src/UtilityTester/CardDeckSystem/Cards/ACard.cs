using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.Cards {

    /// <summary>
    /// Class holding the data for a card used inside this
    /// game. Information that shall not be stored inside the
    /// instances (e.g. rarity) may be stored in a global registry
    /// and accessed via the card's id.
    /// </summary>
    public abstract class ACard : ICard {

        protected ACard(int id) {
            this.Id = id;
        }

        public long Id { get; private set; }

        /// <summary>
        /// Equality depends only on Id, so two cards of different ACard subclasses with the same Id
        /// are equal.
        /// </summary>
        public override bool Equals(object obj) {
            var otherCard = obj as ACard;

            if (otherCard != null) {
                return otherCard.Id == this.Id;
            }

            return false;
        }

        public override int GetHashCode() {
            // Hashes the same Id that Equals compares, so equal cards always get equal hash codes.
            return this.Id.GetHashCode();
        }
    }
}
