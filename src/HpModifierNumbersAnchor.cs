/*
 * Anchor with an index and an optional tooltip panel, which is hidden at start and played through
 * CharacterPanelScript.RunTooltip on user action.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class HpModifierNumbersAnchor : MonoBehaviour
{
    public int Index;
    public RectTransform ToolTipPanel;

    public void Start()
    {
        if (ToolTipPanel != null)
        {
            ToolTipPanel.gameObject.SetActive(false);
        }
    }

    public void UserActionTooltip()
    {
        StartCoroutine(CharacterPanelScript.RunTooltip(ToolTipPanel, 0.125f));
    }
}
