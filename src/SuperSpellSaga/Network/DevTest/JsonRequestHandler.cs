using System.Collections.Generic;

using UnityEngine;
using System.Text;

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

        public void AddResponseCreator(string id, IResponseCreator creator)
        {
            // Dictionary.Add throws if the same id is registered twice.
            this.responseMap.Add(id, creator);
        }

        public byte[] CreateResponse(string id, byte[] message)
        {
            if (!this.responseMap.ContainsKey(id))
            {
                // Unregistered ids produce no response bytes.
                return null;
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
