namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class PhotonSerializer
    {
        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        private static byte currentCode = 1;
    }
}
