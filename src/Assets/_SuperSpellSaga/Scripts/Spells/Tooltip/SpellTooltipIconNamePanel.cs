/*
 * SetUp fills the image sprite and the text label of one tooltip row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Spells.Tooltip
{
    public class SpellTooltipIconNamePanel : MonoBehaviour
    {
        public Image AttributeImage;
        public TextMeshProUGUI AttributeName;

        public void SetUp(string iconName, Sprite icon)
        {
            AttributeImage.sprite = icon;
            AttributeName.text = iconName;
        }
    }
}
