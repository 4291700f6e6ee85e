/*
 * A list row for one tutorial level. SetData keeps the VO and shows the locked overlay when the
 * level is not unlocked. A button click dispatches the VO's LoadLevelSignal with its level, but
 * only after data is set and only for an unlocked level.
 */
using Assets._SuperSpellSaga.Scripts.Features.MainMenu.VOs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views
{
    public class TutorialLevelEntry : ARendererComponent<TutorialLevelEntryVO>
    {
        [SerializeField]
        TextMeshProUGUI levelNameTxt;

        [SerializeField]
        GameObject lockedState;

        [SerializeField]
        Button button;

        TutorialLevelEntryVO data;

        IDispatchableSignal<TutorialLevelDefinition> loadSignal;

        private void Awake()
        {
            // The listener is added once, in Awake. A click that comes before SetData is ignored
            // by the null check in OnClicked.
            button.onClick.AddListener(OnClicked);
        }

        public override void SetData(TutorialLevelEntryVO tutorialLevelVo)
        {
            data = tutorialLevelVo;

            levelNameTxt.text = "undefined";
            lockedState.SetActive(!tutorialLevelVo.IsUnlocked);
        }

        private void OnClicked()
        {
            if (data != null)
            {
                if (data.IsUnlocked)
                {
                    data.LoadLevelSignal.Dispatch(data.Level);
                }
            }
        }
    }
}
