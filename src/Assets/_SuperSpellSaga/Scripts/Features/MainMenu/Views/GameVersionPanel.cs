/*
 * Once, on Start, writes the app's version string from Application.version into the assigned text
 * field.
 */
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views
{
    public class GameVersionPanel : MonoBehaviour
    {
        [SerializeField]
        TextMeshProUGUI versionTxt;

        void Start()
        {
            versionTxt.text = Application.version.ToString();
        }
    }
}
