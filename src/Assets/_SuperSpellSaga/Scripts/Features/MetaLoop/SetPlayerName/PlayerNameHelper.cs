/*
 * Validates player names by rejecting null, empty and over-length strings; names made only of
 * whitespace pass.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SetPlayerName
{
    public class PlayerNameHelper
    {
        /// <summary>
        /// SetPlayerNameDialog also uses this as the input field's character limit.
        /// </summary>
        public const int MaxPlayerNameLength = 20;

        public static bool IsPlayerNameValid(string playerName)
        {
            if (string.IsNullOrEmpty(playerName))
            {
                return false;
            }

            if (playerName.Length > MaxPlayerNameLength)
            {
                return false;
            }

            return true;
        }
    }
}
