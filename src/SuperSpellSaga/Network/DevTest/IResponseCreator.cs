using System;

namespace SuperSpellSaga.Network.DevTest
{
    /// <summary>
    /// Makes the offline response to one request id. RequestType is the type the request body is
    /// read as before it is handed to CreateResponse.
    /// </summary>
    public interface IResponseCreator
    {
        Type RequestType { get; }

        object CreateResponse(object request);
    }
}
