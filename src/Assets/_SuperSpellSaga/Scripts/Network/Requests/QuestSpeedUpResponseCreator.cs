// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "quest/speedup".
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Finishes the quest of a map slot at once for the hard currency cost the client sends,
    /// taken from the player that the login creator keeps; the quest's rewards are
    /// granted and the slot gets a new quest. A slot without a quest, or a player who cannot pay, is
    /// refused with a BackendException.
    /// </summary>
    public class QuestSpeedUpResponseCreator : AUserResponseCreator<BackendGenericPair<string, int>>
    {
        public QuestSpeedUpResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericPair<string, int> request)
        {
            BackendMapSlot mapSlot = FindQuestSlot(user, request.valueOne);

            if (user.hardCurrency < request.valueTwo)
            {
                throw new BackendException("Not enough hard currency to speed up the quest on map slot " + request.valueOne, EBackendErrorCode.Error);
            }

            user.hardCurrency -= request.valueTwo;

            return Collect(user, mapSlot);
        }
    }
}
