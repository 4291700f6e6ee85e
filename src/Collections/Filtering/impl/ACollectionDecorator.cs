using System.Collections;
using System.Collections.Generic;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Provides a bas class for decorating collections. This class uses a collection as its primary source,
    /// so that alls its calls will be forwarded to this primary collection.
    /// </summary>
    /// <typeparam name="T">The generic element type.</typeparam>
    public abstract class ACollectionDecorator<T> : ICollection<T>
    {
        /// <summary>
        /// The primary source collection. All calls will be forwareded to this collection.
        /// </summary>
        protected readonly ICollection<T> source;

        /// <summary>
        /// Provides a class constructor including the given source collection.
        /// </summary>
        /// <param name="source">The source collection to forward all operations to.</param>
        public ACollectionDecorator(ICollection<T> source)
        {
            // source is not checked here, so a null source fails only on the first forwarded call.
            this.source = source;
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Count"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.Count.
        /// </remarks>
        public virtual int Count => source.Count;

        /// <summary>
        /// see <see cref="ICollection{T}.IsReadOnly"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.IsReadOnly.
        /// </remarks>
        public bool IsReadOnly => source.IsReadOnly;

        /// <summary>
        /// see <see cref="ICollection{T}.Add(T)"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.Add(T).
        /// </remarks>
        public virtual void Add(T item)
        {
            // Subclasses override Add to control what reaches the source; items added to the
            // source directly do not pass through any override.
            source.Add(item);
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Clear"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.Clear().
        /// </remarks>
        public virtual void Clear()
        {
            source.Clear();
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Contains(T)"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.Contains(T).
        /// </remarks>
        public virtual bool Contains(T item)
        {
            return source.Contains(item);
        }

        /// <summary>
        /// see <see cref="ICollection{T}.CopyTo(T[], int)"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.CopyTo(T[], int).
        /// </remarks>
        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            // Copies straight from the source, so it copies the source's items even when a
            // subclass overrides GetEnumerator or Count.
            source.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Remove(T)"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.Remove(T).
        /// </remarks>
        public virtual bool Remove(T item)
        {
            return source.Remove(item);
        }

        /// <summary>
        /// see <see cref="IEnumerable{T}.GetEnumerator"/>
        /// </summary>
        /// <remarks>
        /// Calls will be forwarded to source.GetEnumerator()
        /// </remarks>
        public virtual IEnumerator<T> GetEnumerator()
        {
            return source.GetEnumerator();
        }

        /// <summary>see <see cref="IEnumerable{T}.GetEnumerator"/></summary>
        /// <remarks>Explicit interface implementation to solve ambiguity.</remarks>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes through the virtual generic GetEnumerator, so subclass overrides also apply
            // to non-generic enumeration.
            return GetEnumerator();
        }
    }
}
