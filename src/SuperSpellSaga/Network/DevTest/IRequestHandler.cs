namespace SuperSpellSaga.Network.DevTest
{
    /// <summary>
    /// Answers requests offline: gives the response bytes for a request id and its body bytes.
    /// </summary>
    public interface IRequestHandler
    {
        byte[] CreateResponse(string id, byte[] message);
    }
}
