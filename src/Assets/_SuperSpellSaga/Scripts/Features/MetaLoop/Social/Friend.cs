/*
 * Holds a friend's identity strings and three integer observables that UI code can subscribe to;
 * ONLINE_TIME_DELAY evaluates to 180.
 */
using Assets._SuperSpellSaga.Scripts.Features.Observable;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
	public class Friend {
        public const float ONLINE_TIME_DELAY = 3 * 60;

		/// <summary>
		/// The observables are created up front so subscribers never hit null; the string
		/// properties stay null until set.
		/// </summary>
		public Friend () {
            this.Score = new Observable<int>();
            this.FriendBonusScore = new Observable<int>();
            this.FriendBonusTimeLeft = new Observable<int>();
		}

        public string Name { get; set; }
		public string Tag { get; set; }
		public string FacebookId { get; set; }
		public Observable<int> Score { get; set; }       
		public Observable<int> FriendBonusTimeLeft { get; set; }
		public Observable<int> FriendBonusScore { get; set; }
	}
}
