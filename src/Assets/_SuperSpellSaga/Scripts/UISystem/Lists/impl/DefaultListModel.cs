/*
 * List model that keeps its elements in a List and dispatches one ListModelEvent per change
 * through ModelModifiedEvent; a ListController uses these events to keep one renderer per index.
 * Additions and removals report the index they affected, so listeners must handle the events in
 * order to stay aligned. Replacing all elements produces one removal at index 0 per old element,
 * followed by one addition per new element.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.api;
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    public class DefaultListModel<T> : IListModel<T>
    {
        private List<T> elements;

        public event ModelModifiedDelegate ModelModifiedEvent;

        public DefaultListModel()
        {
            elements = new List<T>();
        }

        #region API

        public int ElementCount
        {
            get
            {
                return elements.Count;
            }
        }

        /// <summary>
        /// Keeps the passed list by reference, not as a copy, and Clear empties whatever list was
        /// held before. When the caller passes the list already held, a copy is swapped in first so
        /// Clear empties the copy rather than the caller's list. Example: passing a held list of 3
        /// again yields 3 removals at index 0, then additions at 0, 1 and 2. A null list leaves the
        /// model empty.
        /// </summary>
        public void SetElements(List<T> elements)
        {
            if (ReferenceEquals(elements, this.elements))
            {
                this.elements = new List<T>(elements);
            }
            Clear();
            if (elements == null)
            {
                return; // don't add anything then
            }

            this.elements = elements;

            for (int i = 0; i < elements.Count; i++)
            {
                var evt = new ListModelEvent(EListModelEvents.ElementAdded, i);
                DispatchEvent(evt);
            }
        }

        public T GetElement(int index)
        {
            // An out-of-range index returns default(T) instead of throwing.
            return IsValidIndex(index) ? elements[index] : default(T);
        }

        public void GetElements(IList<T> container)
        {
            container.Clear();
            foreach (var element in elements)
            {
                container.Add(element);
            }
        }

        public void Add(T element)
        {
            // The index is read before adding, so the event names the new last position.
            int index = elements.Count;
            elements.Add(element);

            var evt = new ListModelEvent(EListModelEvents.ElementAdded, index);
            DispatchEvent(evt);
        }

        public void AddAll(IEnumerable<T> elements)
        {
            foreach (var element in elements)
            {
                Add(element);
            }
        }

        public bool RemoveAt(int index)
        {
            if (IsValidIndex(index))
            {
                elements.RemoveAt(index);

                var evt = new ListModelEvent(EListModelEvents.ElementRemoved, index);
                DispatchEvent(evt);

                return true;
            }

            return false;
        }

        public bool Remove(T element)
        {
            // IndexOf gives -1 when the element is absent, which RemoveAt rejects, so the method
            // returns false. Only the first equal element is removed.
            int index = elements.IndexOf(element);
            return RemoveAt(index);
        }

        public void Clear()
        {
            // Always removes index 0, so every event reports index 0 and listeners remove from the
            // front.
            while (elements.Count > 0)
            {
                RemoveAt(0);
            }
        }

        public void UpdateElement(T element)
        {
            int index = elements.IndexOf(element);
            UpdateElementAt(index);
        }

        public void UpdateElementAt(int index)
        {
            if (IsValidIndex(index))
            {
                var evt = new ListModelEvent(EListModelEvents.ElementModified, index);
                DispatchEvent(evt);
            }
        }

        public void UpdateAllElements()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                UpdateElementAt(i);
            }
        }

        public void Sort(Comparison<T> comparison)
        {
            elements.Sort(comparison);
        }

        #endregion

        #region Tools

        bool IsValidIndex(int index)
        {
            return index >= 0 && index < elements.Count;
        }

        void DispatchEvent(ListModelEvent evt)
        {
            if (ModelModifiedEvent != null)
            {
                ModelModifiedEvent(evt);
            }
        }

        #endregion
    }
}
