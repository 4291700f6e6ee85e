/*
 * Serializable set of linked login identities: Facebook email, Game Center id and Google id.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendAccount {
        public string facebookEmail;
        public string gameCenterId;
        public string googleId;
    }
}
