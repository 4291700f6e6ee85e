/*
 * Shows a ranked player list through a ListController backed by a DefaultListModel. Cell renderers
 * are created from a prefab by a PrefabListCellFactory under the layout container.
 * InitializeWidget builds the model, factory and controller, and DestroyWidget disposes the
 * controller and clears the model. SetPlayers writes into the model, so it must run after
 * initialization.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
	public class LeaderboardListWidget : AWidget
	{
		[SerializeField]
		private LeaderboardListCellRenderer entryPrefab;
		[SerializeField]
		private LayoutGroup listContainer;
		private ListController<LeaderboardListEntryVO> listController;
		private DefaultListModel<LeaderboardListEntryVO> listModel;

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			this.listModel = new DefaultListModel<LeaderboardListEntryVO>();
			PrefabListCellFactory<LeaderboardListEntryVO> prefabListCellFactory = new PrefabListCellFactory<LeaderboardListEntryVO>(this.entryPrefab, this.listContainer.transform, 25);
			prefabListCellFactory.SetRendererCreatedCallback<LeaderboardListCellRenderer>(new Action<LeaderboardListCellRenderer>(this.OnRendererCreated));
			prefabListCellFactory.SetRendererReleasedCallback<LeaderboardListCellRenderer>(new Action<LeaderboardListCellRenderer>(this.OnRendererReleased));
			this.listController = new ListController<LeaderboardListEntryVO>(prefabListCellFactory, this.listModel);
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();
			this.listController.Dispose();
			this.listController = null;
			this.listModel.Clear();
		}

		public void SetPlayers(List<Friend> playerList)
		{
			// Turns the size fitter and layout group on before each fill, so the container lays
			// out the new cells.
			this.listContainer.GetComponent<ContentSizeFitter>().enabled = true;
			this.listContainer.enabled = true;
			List<LeaderboardListEntryVO> list = new List<LeaderboardListEntryVO>(playerList.Count);
			// Ranks start at 1 and follow the input order without sorting. Players given as A, B,
			// C get ranks 1, 2 and 3.
			int rank = 1;
			using (List<Friend>.Enumerator enumerator = playerList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Friend current = enumerator.Current;
					LeaderboardListEntryVO item = new LeaderboardListEntryVO
					{
						Friend = current,
						Rank = rank++
					};
					list.Add(item);
				}
			}
			this.listModel.SetElements(list);
		}

		/// <summary>
		/// Orders higher scores first. For x = 50 and y = 80 it returns 30, which is positive, so
		/// the 80 entry comes before the 50 entry.
		/// </summary>
		private int SortPlayers(LeaderboardListEntryVO x, LeaderboardListEntryVO y)
		{
			return y.Friend.Score.Value - x.Friend.Score.Value;
		}

		public void UpdateList()
		{
			this.listModel.UpdateAllElements();
		}

		private void OnRendererCreated(LeaderboardListCellRenderer renderer)
		{
		}

		private void OnRendererReleased(LeaderboardListCellRenderer renderer)
		{
		}
	}
}
