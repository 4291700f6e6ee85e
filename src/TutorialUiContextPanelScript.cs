/*
 * Holds an inspector-assigned list of RectTransforms and exposes that same list, not a copy, as
 * ClickableAreas.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using UnityEngine;
using UnityEngine.UI;

public class TutorialUiContextPanelScript : MonoBehaviour
{
    [SerializeField]
    private List< RectTransform > clickableAreas;

    public List< RectTransform > ClickableAreas => clickableAreas;
}
