/*
 * Renders one leaderboard row: the rank, the localized friend name, and map progress derived from
 * the friend's score, plus an animator flag marking the local player's own row. Like the friend
 * list cell, it keeps a subscription to the shown friend's Score so that a score change redraws
 * the row. SetCellData moves that subscription from the old friend to the new one, and
 * ResetRenderer and OnDestroy remove it. There are no selection callbacks or status signals;
 * SetSelected only sets the animator flag.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Chat.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using Assets.Source.Prefabed;
using TMPro;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class LeaderboardListCellRenderer : ListCellRenderer<LeaderboardListEntryVO>
    {
        #region Serialized Inspector Fields


        /// <summary>
        /// Set with friendNameLocaKey and the friend's name as its argument.
        /// </summary>
        [SerializeField] private LocalizedTextComponent friendNameTxt;   

        //ProgressPanel-----------------------------------------------------
        [SerializeField] private LocalizedTextComponent friendProgressAreaTxt;
        [SerializeField] private LocalizedTextComponent friendProgressStageTxt;
        [SerializeField] private LocalizedTextComponent friendProgressStagePointsTxt;
        [SerializeField] private string friendNameLocaKey;

        /// <summary>
        /// Shows the rank followed by a period.
        /// </summary>
        [SerializeField] private TMP_Text rankTxt;

        [SerializeField] private Animator animator;

        #endregion

        /// <summary>
        /// Redraws from CellData each time the list updates this element.
        /// </summary>
        public override void UpdateRenderer()
        {
            base.UpdateRenderer();
            UpdateData();
        }

        /// <summary>
        /// The null checks allow a reset on a cell that never received data.
        /// </summary>
        public override void ResetRenderer()
        {
            base.ResetRenderer();

            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Unsubscribe(OnScoreChanged);
            }
        }

        private void OnScoreChanged(int oldValue, int newValue)
        {
            if (oldValue != newValue)
            {
                UpdateData();
            }
        }

        /// <summary>
        /// Unsubscribes from the previous friend's score before replacing the data, then subscribes
        /// to the new one. This way a reused row does not redraw when another friend's score
        /// changes.
        /// </summary>
        public override void SetCellData(LeaderboardListEntryVO data)
        {
            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Unsubscribe(OnScoreChanged);
            }

            base.SetCellData(data);

            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Subscribe(OnScoreChanged);
            }
        }

        /// <summary>
        /// Drops the score subscription when the object is destroyed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            ResetRenderer();
        }

        public void SetSelected(bool isSelected)
        {
            animator.SetBool("IsSelected", isSelected);
        }

        public void SetIsLocalPlayer(bool isLocalPlayer)
        {
            animator.SetBool("IsLocalPlayer", isLocalPlayer);
        }


        //UPDATE LIST ACTUAL DATA----------------------------
        private void UpdateData()
        {

            friendNameTxt.SetKey(friendNameLocaKey, CellData.Friend.Name);

            SetIsLocalPlayer(GetIsLocalPlayer());

            // The rank is printed as stored, with no zero-based conversion: Rank 3 shows "3.".
            rankTxt.SetText(CellData.Rank + ".");

            //Update Map Progress Panel
            var mapProgress =
                GlobalContext.GetService<MapProgressService>().ConvertProgressScore(CellData.Friend.Score.Value);

            // Area and stage indices are shown one-based: areaIndex 0 and stageIndex 4 read as
            // area 1, stage 5.
            friendProgressAreaTxt.SetText(new LocalizedText((mapProgress.areaIndex + 1).ToString()));
            friendProgressStageTxt.SetText(new LocalizedText((mapProgress.stageIndex + 1).ToString()));
            friendProgressStagePointsTxt.SetText(new LocalizedText(mapProgress.stagePoints.ToString()));

        }

        /// <summary>
        /// True when this row's friend tag equals the local profile's public tag.
        /// </summary>
        private bool GetIsLocalPlayer()
        {
            var gameState = GlobalContext.GetModel<IGameState>();
            Friend profile = gameState.Profile.PublicProfile;

            var isLocalPlayer = CellData.Friend.Tag.Equals(profile.Tag);
            return isLocalPlayer;
        }
    }
}
