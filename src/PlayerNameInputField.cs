/*
 * Keeps an InputField in step with the player name stored in IGameState. The field is filled on
 * Start and refilled whenever PlayerNameUpdatedSignal fires. SaveName sends the field's current
 * text out through SetPlayerNameSignal, and OnDestroy removes the listener added in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using GameUtilities.Communication.Registries.impl;


public class PlayerNameInputField : MonoBehaviour
{
    [SerializeField]
    InputField nameInputField = null;


	public void Start()
	{
        nameInputField.text = GlobalContext.GetModel<IGameState>().PlayerName;

        GlobalContext.GetSignal<PlayerNameUpdatedSignal>().AddListener(OnPlayerNameUpdated);
	}

    void OnDestroy()
    {
        GlobalContext.GetSignal<PlayerNameUpdatedSignal>().RemoveListener(OnPlayerNameUpdated);
    }

    public void SaveName()
    {
        GlobalContext.GetSignal<SetPlayerNameSignal>().Dispatch(nameInputField.text);
    }

    void OnPlayerNameUpdated()
    {
        nameInputField.text = GlobalContext.GetModel<IGameState>().PlayerName;
    }
}
