/*
 * Options dialog that, when its view initializes, fills a text field with the game version and
 * build number taken from the game database.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class GameOptionsDialog : ADialog
    {
        #region Fields

        [SerializeField]
        private TextMeshProUGUI versionTxt;

        #endregion

        #region Protected methods

        protected override void InitializeView()
        {
            base.InitializeView();
            GameDataDefinition gameData = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GameData;
            // Example: a GameVersion of "1.2.0" and a BuildNumber of 45 display as "1.2.0 #45".
            versionTxt.text = string.Format("{0} #{1}", gameData.GameVersion, gameData.BuildNumber);
        }
        #endregion
    }
}
