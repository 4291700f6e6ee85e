/*
 * An asset created from the SuperSpellSaga/Meta create menu that holds a reward's title, map
 * description and icon behind read-only properties.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Quests
{
	[CreateAssetMenu(fileName = "RewardDescriptionDefinition", menuName = "SuperSpellSaga/Meta/Reward - Description", order = 1)]
	public class RewardDescriptionDefinition : ScriptableObject
	{
		public string Title { get { return this.title; } }
		public string MapDescription { get { return this.mapDescription; } }
		public Sprite Icon { get { return this.icon; } }

		[SerializeField]
		private string title;

		[SerializeField]
		private Sprite icon;

		[SerializeField]
		private string mapDescription;
	}
}
