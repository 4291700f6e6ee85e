/*
 * Version strings: a fixed tutorial version and PhotonVersion, which appends "_live" to
 * Application.version, so "1.2" becomes "1.2_live".
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Constants
{
    public static class GameVersion
    {
        public const string TutorialVersion = "0.1";

        public static string PhotonVersion
        {
            get
            {
                var suffix = "_dev";
                suffix = "_live";

                return Application.version + suffix;
            }
        }
    }
}
