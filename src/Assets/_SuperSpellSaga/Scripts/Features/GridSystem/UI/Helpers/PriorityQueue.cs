/*
 * List-backed queue kept in strictly descending priority order, with the front dequeued first.
 * Enqueue is not a plain insert: a new entry discards every queued entry whose priority is equal
 * to or lower than its own. It is then appended behind the higher ones.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers
{
    public class PriorityQueue<T>
    {
        private readonly List<Entry> eventQueue;

        public PriorityQueue()
        {
            eventQueue = new List<Entry>();
        }

        public ObscuredBool IsEmpty
        {
            get { return eventQueue.Count == 0; }
        }

        public ObscuredInt EventCount
        {
            get { return eventQueue.Count; }
        }

        public void Enqueue(T data, int priority)
        {
            Entry queueEntry = new Entry(data, priority);
            for (int i = 0; i < eventQueue.Count; i++)
            {
                Entry existingEntry = eventQueue[i];
                // Example: with [A5, B3], enqueuing C4 stops at B, removes it and gives [A5, C4].
                // Enqueuing D5 then stops at A and leaves [D5].
                if (priority >= existingEntry.Priority)
                {
                    eventQueue.RemoveRange(i, eventQueue.Count - i);
                    eventQueue.Add(queueEntry);
                    return;
                }
            }

            // Reached when the queue is empty or every entry has a higher priority, so the new
            // entry goes to the back.
            eventQueue.Add(queueEntry);
        }

        public T Dequeue()
        {
            Entry entry = DequeueEntry();
            // An empty queue yields default(T). Use DequeueEntry, which returns null when empty,
            // if queued data may itself be default.
            return entry != null ? entry.Data : default(T);
        }

        public Entry DequeueEntry()
        {
            Entry entry = null;
            if (eventQueue.Count > 0)
            {
                entry = eventQueue[0];
                // Removing index 0 shifts every remaining entry down by one.
                eventQueue.RemoveAt(0);
            }

            return entry;
        }

        public void Clear()
        {
            eventQueue.Clear();
        }

        public class Entry
        {
            public readonly T Data;
            public readonly int Priority;

            public Entry(T data, int priority)
            {
                Data = data;
                Priority = priority;
            }
        }
    }
}
