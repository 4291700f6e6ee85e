/*
 * Builds a friend invitation and opens the native share sheet. The inner deep link carries the
 * player's tag and friend token, and it is URL-escaped into an outer link's deep_link parameter.
 * The localized text, formatted with the player name, is joined to that link on a new line. A
 * persisted ObscuredPrefs flag records that sharing happened, and HasCreatedSharingLink reads it
 * back.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Services {
    public class SharingService : IService {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SharingService));

        private const string HasCreatedSharingLinkKey = "HasCreatedSharingLink";

        public void ShareFriendInvitation() {
            PlayerProfileVO senderProfile = GlobalContext.GetModel<IGameState>().Profile;
            string shareSubject = GlobalContext.GetService<LocalizationService>().GetText("share_friendinvite_subject");
            string friendToken = string.Format("superspell://app.example/add_friend?tag={0}&token={1}", senderProfile.PlayerTag, senderProfile.FriendToken);
            // EscapeDataString percent-encodes the inner link's ?, & and =, for example & becomes
            // %26, so the whole inner link survives as one query value.
            string deepLink = string.Format("http://link.game.example/invite?deep_link=" + Uri.EscapeDataString(friendToken));
            LOGGER.LogInfo("Friend Invite Link: " + deepLink);

            // The localized text is a format string whose {0} receives the player name. A format
            // item with a higher index throws FormatException.
            string text = string.Format(GlobalContext.GetService<LocalizationService>().GetText("share_friendinvite_text"), senderProfile.PlayerName);
            string shareText = string.Format("{0}\n{1}", text, deepLink);
            NativeShare.Share(shareText, subject: shareSubject);
            // The flag is written after Share returns, without checking any result from it.
            ObscuredPrefs.SetBool(HasCreatedSharingLinkKey, true);
        }

        public bool HasCreatedSharingLink() {
            return ObscuredPrefs.GetBool(HasCreatedSharingLinkKey);
        }
    }
}
