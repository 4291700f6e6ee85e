using System.Collections.Generic;

using UnityEngine;
using System.Text;

using Assets._SuperSpellSaga.Scripts.Network;

namespace SuperSpellSaga.Network.DevTest
{
    /// <summary>
    /// Fake backend that answers requests by RequestId. Requests and responses are UTF-8 JSON
    /// converted with JsonUtility.
    /// </summary>
    public class JsonRequestHandler : IRequestHandler
    {
        private Dictionary<string, IResponseCreator> responseMap;

        public JsonRequestHandler()
        {
            this.responseMap = new Dictionary<string, IResponseCreator>();
        }

        /// <summary>
        /// The id of the user whose request is being answered; the creators answer for that user.
        /// </summary>
        public string UserId { get; private set; }

        public void AddResponseCreator(string id, IResponseCreator creator)
        {
            // Dictionary.Add throws if the same id is registered twice.
            this.responseMap.Add(id, creator);
        }

        public byte[] CreateResponse(string id, string userId, byte[] message)
        {
            this.UserId = userId;
            if (!this.responseMap.ContainsKey(id))
            {
                // An unregistered id is refused, as the server refuses a request it does not know.
                throw new BackendException("No response for request " + id, EBackendErrorCode.Error);
            }
            
            IResponseCreator responseCreator = this.responseMap[id];

            // The request JSON is parsed into the type the creator declares before it is passed
            // on.
            object request = JsonUtility.FromJson(Encoding.UTF8.GetString(message), responseCreator.RequestType);

            object response = responseCreator.CreateResponse(request);
            
            return Encoding.UTF8.GetBytes(JsonUtility.ToJson(response));
        }
    }
}
