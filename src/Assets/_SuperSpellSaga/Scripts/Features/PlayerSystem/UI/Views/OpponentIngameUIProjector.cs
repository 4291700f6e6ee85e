/*
 * Adds the opponent's profile name to the base projector's setup; the player is dereferenced, so
 * it must not be null.
 */
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class OpponentIngameUIProjector : CharacterIngameUIProjector {
    [SerializeField] private TextMeshProUGUI nameTxt;

    public override void SetPlayer(SuperSpellPlayer player) {
      base.SetPlayer(player);
      nameTxt.text = player.PlayerProfile.PlayerName;
    }
  }
}
