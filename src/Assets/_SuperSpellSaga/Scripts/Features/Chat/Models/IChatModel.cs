/*
 * Model contract for looking up a friend's online status by a string tag.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.VOs;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Models {
	public interface IChatModel : IModel {
		FriendOnlineStatusVo GetOnlineStatus(string tag);
	}
}
