/*
 * Shows the friend list as a scrolling list of FriendListCellRenderer rows backed by a
 * DefaultListModel, and tracks which row is selected. Rows built by SetFriends start unselected
 * and are sorted by score, highest first, while AddFriends appends without sorting. Each created
 * renderer gets closures that send its select, deselect and challenge clicks back here. A
 * selection change writes IsSelected on the entry and pushes it through listModel.UpdateElement so
 * the renderer redraws. A challenge is passed on as the row's Friend to the callback set by
 * SetChallengeCallback.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using UnityEngine.UI.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class FriendListWidget : AWidget
    {
        #region Serialized Inspector Fields


        [SerializeField] private FriendListCellRenderer entryPrefab;
        [SerializeField] private LayoutGroup listContainer;
        [SerializeField] private ScrollRect scrollRect;

        #endregion

        /// <summary>
        /// The controller binds renderers from the cell factory to the elements of listModel. Both
        /// are created in InitializeWidget, and DestroyWidget disposes the controller.
        /// </summary>
        private ListController<FriendListEntryVO> listController;
        private DefaultListModel<FriendListEntryVO> listModel;

        /// <summary>
        /// Renderer last selected through OnCharacterSelected; HideSelection clears it, and so does
        /// selecting the same row again.
        /// </summary>
        private FriendListCellRenderer selectedRenderer;
        private Action<Friend> challengeCallback;
        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            listModel = new DefaultListModel<FriendListEntryVO>();
            
            // Renderers are instantiated from entryPrefab under the list container. The created
            // and released callbacks wire and unwire each renderer's click callbacks.
            var cellFactory = new PrefabListCellFactory<FriendListEntryVO>(entryPrefab, listContainer.transform, 25);
            cellFactory.SetRendererCreatedCallback<FriendListCellRenderer>(OnRendererCreated);
            cellFactory.SetRendererReleasedCallback<FriendListCellRenderer>(OnRendererReleased);
            
            listController = new ListController<FriendListEntryVO>(cellFactory, listModel);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();

            listController.Dispose();
            listController = null;

            listModel.Clear();
        }


        public void SetChallengeCallback(Action<Friend> callback)
        {
            challengeCallback = callback;
        }


        /// <summary>
        /// Turns the layout group and size fitter back on, since OnCharacterSelected switches them
        /// off, so the rebuilt list is laid out again.
        /// </summary>
        public void SetFriends(ObservableList<Friend> friends)
        {
            listContainer.GetComponent<ContentSizeFitter>().enabled = true;
            listContainer.enabled = true;

            var toImportFriends = new List<FriendListEntryVO>(friends.Value.Count);
            foreach (var friend in friends.Value)
            {
                var friendListEntryVo = new FriendListEntryVO();
                friendListEntryVo.Friend = friend;
                friendListEntryVo.IsSelected = false;
                toImportFriends.Add(friendListEntryVo);
            }

            // Sorted by score, highest first, before replacing the model's elements.
            toImportFriends.Sort(SortFriends);
            listModel.SetElements(toImportFriends);
        }

        /// <summary>
        /// Appended at the end without sorting, so the new row stays out of score order until
        /// SetFriends runs again.
        /// </summary>
        public void AddFriends(Friend friend)
        {
            var friendListEntryVo = new FriendListEntryVO();
            friendListEntryVo.Friend = friend;
            friendListEntryVo.IsSelected = false;
            listModel.Add(friendListEntryVo);
        }


        /// <summary>
        /// Descending comparison: x at 10 and y at 30 give 20, a positive result, so y sorts before
        /// x.
        /// </summary>
        private int SortFriends(FriendListEntryVO x, FriendListEntryVO y)
        {
            return y.Friend.Score.Value - x.Friend.Score.Value;
        }

        /// <summary>
        /// Unselects the remembered row and pushes the change so its renderer hides the overlay.
        /// </summary>
        public void HideSelection()
        {
            if (selectedRenderer != null)
            {
                selectedRenderer.CellData.IsSelected = false;
                listModel.UpdateElement(selectedRenderer.CellData);
                selectedRenderer = null;
            }
        }

        public void UpdateList()
        {
            listModel.UpdateAllElements();
        }


        ////////////////////////////////////////////////////////////////
        // List Renderer Listener
        ////////////////////////////////////////////////////////////////

        private void OnRendererCreated(FriendListCellRenderer renderer)
        {
            // Each closure captures its renderer, so a click acts on whatever entry that renderer
            // shows at the moment of the click.
            renderer.SetDeselectCallback(() => { OnDeselect(renderer); });
            renderer.SetSelectCallback(() => { OnCharacterSelected(renderer); });
            renderer.SetChallengeCallback(() => { OnChallengeFriend(renderer); });
        }

        private void OnDeselect(FriendListCellRenderer renderer)
        {
            renderer.CellData.IsSelected = false;
            listModel.UpdateElement(renderer.CellData);
        }

        /// <summary>
        /// Removes the select and deselect closures when the factory releases a renderer.
        /// </summary>
        private void OnRendererReleased(FriendListCellRenderer renderer)
        {
            renderer.SetSelectCallback(null);
            renderer.SetDeselectCallback(null);
        }


        /// <summary>
        /// Clicking the row that is already selected unselects it. Otherwise the previous selection
        /// is cleared first, so only the new row ends up marked.
        /// </summary>
        private void OnCharacterSelected(FriendListCellRenderer renderer)
        {
            if(selectedRenderer == renderer && renderer.CellData.IsSelected)
            {
                selectedRenderer.CellData.IsSelected = false;
                listModel.UpdateElement(selectedRenderer.CellData);
                selectedRenderer = null;
                return;
            }

            if (selectedRenderer != null)
            {
                selectedRenderer.CellData.IsSelected = false;
                listModel.UpdateElement(selectedRenderer.CellData);
            }

            
            // With the layout group and size fitter off, the SetAsLastSibling call below brings
            // the selected row to the top of the draw order without the layout moving it to the
            // end of the list.
            listContainer.GetComponent<ContentSizeFitter>().enabled = false;
            listContainer.enabled = false;

            selectedRenderer = renderer;
            selectedRenderer.CellData.IsSelected = true;
            listModel.UpdateElement(selectedRenderer.CellData);


            selectedRenderer.transform.SetAsLastSibling();
            scrollRect.ScrollToElement(selectedRenderer.transform, 0, 0.2f);
        }

        private void OnChallengeFriend (FriendListCellRenderer cellRenderer)
        {
            // Hands the row's Friend to the callback given through SetChallengeCallback.
            challengeCallback.TryInvoke(cellRenderer.CellData.Friend);
        } 
    }
}
