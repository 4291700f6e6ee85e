/*
 * Declares a list model for views: contents are replaced whole, read by index or copied into a
 * caller's container, added to, removed from or sorted, and elements are marked as updated singly,
 * by index or all together.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.api
{
    /// <summary>
    /// An ordered list of elements that reports every change through ModelModifiedEvent.
    /// </summary>
    public interface IListModel<T>
    {
        event ModelModifiedDelegate ModelModifiedEvent;

        int ElementCount { get; }

        void SetElements(List<T> elements);

        T GetElement(int index);

        void GetElements(IList<T> container);

        void Add(T element);

        void AddAll(IEnumerable<T> elements);

        bool RemoveAt(int index);

        bool Remove(T element);

        void Clear();

        void UpdateElement(T element);

        void UpdateElementAt(int index);

        void UpdateAllElements();

        void Sort(Comparison<T> comparison);
    }
}
