/*
 * Shows the player's level and the XP progress toward the next level as text and as a progress
 * bar.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using TMPro;

using UnityEngine;

using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class PlayerLevelWidget : AWidget
	{
		[SerializeField]
		private TextMeshProUGUI     levelTxt;
		[SerializeField]
		private TextMeshProUGUI     levelProgressTxt;
		[SerializeField]
		private ImageProgressBar    levelProgressBar;


		public void SetLevel(int playerLevel)
		{
			levelTxt.text = playerLevel.ToString();
		}


		public void SetLevelProgress(int currentXp, int requiredXp)
		{
			levelProgressTxt.text = currentXp + "/" + requiredXp;
			// The values are divided as floats, so 30 of 120 XP shows "30/120" and a bar at 0.25.
			levelProgressBar.SetProgress(((float) currentXp) / requiredXp);
		}
	}
}
