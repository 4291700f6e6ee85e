using Assets._SuperSpellSaga.Scripts.Network.Data;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Collects the reward of a map slot (its id): the slot's reward is granted to the kept player
    /// and the slot gets a new quest, as a new player's slot does. A slot without a reward is
    /// refused with a BackendException.
    /// </summary>
    public class CollectMapRewardResponseCreator : AUserResponseCreator<BackendGenericValue<string>>
    {
        public CollectMapRewardResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericValue<string> request)
        {
            return Collect(user, FindQuestSlot(user, request.value));
        }
    }
}
