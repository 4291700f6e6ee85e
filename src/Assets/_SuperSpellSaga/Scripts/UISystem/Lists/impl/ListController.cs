/*
 * Keeps one cell renderer per list model element, created and released through a cell factory, so
 * that renderer i always shows model element i. SetListModel subscribes to the model's change
 * events and builds renderers for the model's current contents. After that, each added, removed or
 * modified event inserts, releases or refreshes the renderer at the same index. Dispose
 * unsubscribes and returns every renderer to the factory.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.api;
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    public class ListController<T> : IDisposable
    {
        public IListModel<T> ListModel { get; private set; }

        IListCellFactory<T> cellFactory;
        readonly List<ListCellRenderer<T>> renderers;

        public ListController(IListCellFactory<T> cellFactory)
        {
            renderers = new List<ListCellRenderer<T>>();
            // The factory is required; SetCellFactory throws ArgumentNullException when it is
            // null.
            SetCellFactory(cellFactory);
        }

        public ListController(IListCellFactory<T> cellFactory, IListModel<T> listModel) : this(cellFactory)
        {
            SetListModel(listModel);
        }

        public List<ListCellRenderer<T>> Renderers
        {
            get
            {
                return renderers;
            }
        }

        #region Public Api

        public void Dispose()
        {
            if (ListModel != null)
            {
                ListModel.ModelModifiedEvent -= OnListModelModified;
            }
            ReleaseAllRenderers();
        }

        public void SetCellFactory(IListCellFactory<T> cellFactory)
        {
            if (cellFactory == null)
            {
                throw new ArgumentNullException("cellFactory");
            }
            this.cellFactory = cellFactory;
        }

        /// <summary>
        /// Passing the current model does nothing. Switching models releases all renderers of the
        /// old model before building renderers for the new one, and passing null just detaches.
        /// </summary>
        public void SetListModel(IListModel<T> listModel)
        {
            if (listModel != ListModel)
            {
                if (ListModel != null)
                {
                    ListModel.ModelModifiedEvent -= OnListModelModified;
                    ReleaseAllRenderers();
                }

                ListModel = listModel;

                if (listModel != null)
                {
                    listModel.ModelModifiedEvent += OnListModelModified;
                    BuildList();
                }
            }
        }

        #endregion

        #region Tools

        /// <summary>
        /// Creates one renderer per current element, appended in model order.
        /// </summary>
        void BuildList()
        {
            var data = new List<T>();
            ListModel.GetElements(data);

            foreach (var element in data)
            {
                renderers.Add(cellFactory.CreateRenderer(this, element));
            }
        }

        void OnListModelModified(ListModelEvent evt)
        {
            // Any other event type falls through the switch and is ignored.
            switch (evt.EvenType)
            {
                case EListModelEvents.ElementAdded: OnElementAdded(evt); break;
                case EListModelEvents.ElementRemoved: OnElementRemoved(evt); break;
                case EListModelEvents.ElementModified: OnElementModified(evt); break;
            }
        }

        void OnElementAdded(ListModelEvent evt)
        {
            var element = ListModel.GetElement(evt.ElementIndex);
            var renderer = cellFactory.CreateRenderer(this, element);
            // Inserting at the event's index shifts later renderers up to match the model.
            // Example: adding at index 1 to three renderers moves the old renderers 1 and 2 to
            // positions 2 and 3.
            renderers.Insert(evt.ElementIndex, renderer);

            var rendererObject = renderer.gameObject;
            // The sibling order under the container is set to the same index so the visible order
            // follows the model.
            rendererObject.transform.SetSiblingIndex(evt.ElementIndex);
        }

        void OnElementRemoved(ListModelEvent evt)
        {
            // Relies on the renderer list mirroring the model, so the removed index points at the
            // renderer of the removed element.
            var renderer = renderers[evt.ElementIndex];
            renderers.RemoveAt(evt.ElementIndex);
            cellFactory.ReleaseRenderer(renderer);
        }

        void OnElementModified(ListModelEvent evt)
        {
            var renderer = renderers[evt.ElementIndex];
            // Only asks the renderer to redraw; SetCellData is not called again.
            renderer.UpdateRenderer();
        }

        /// <summary>
        /// Returns every renderer to the factory and empties the list, leaving ListModel as it is.
        /// </summary>
        void ReleaseAllRenderers()
        {
            foreach (var renderer in renderers)
            {
                cellFactory.ReleaseRenderer(renderer);
            }

            renderers.Clear();
        }

        #endregion
    }
}
