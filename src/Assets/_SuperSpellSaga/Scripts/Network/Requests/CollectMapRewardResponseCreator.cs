using Assets._SuperSpellSaga.Scripts.Network.Data;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectMapRewardResponseCreator : AResponseCreator<BackendGenericPair<string, string>>
    {
        public override object CreateResponse(BackendGenericPair<string, string> request)
        {
            return new BackendRewardResult();
        }
    }
}
