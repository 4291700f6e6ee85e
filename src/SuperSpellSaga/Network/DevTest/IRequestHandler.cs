namespace SuperSpellSaga.Network.DevTest
{
    /// <summary>
    /// Answers requests offline: gives the response bytes for a request id, the id of the user it
    /// is sent for and its body bytes.
    /// </summary>
    public interface IRequestHandler
    {
        byte[] CreateResponse(string id, string userId, byte[] message);
    }
}
