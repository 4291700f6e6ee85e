using Collections.Filtering.api;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class accept or do not accept data depending on whether they are set to be open or not.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filter.</typeparam>
    public class ToggleFilter<T> : IFilter<T>
    {
        /// <summary>
        /// Indicates whether the filter accepts data or not.
        /// <para/>
        /// If the value is true, data will be accepted, otherwise not.
        /// </summary>
        public bool IsOpen;

        /// <summary>
        /// Instantiates a toggle filter and assigns its initial acceptance state in one step.
        /// </summary>
        /// <param name="isOpen">A Boolean consumed as the initial state of the filer which indicates whether the filter accepts data. </param>
        public ToggleFilter(bool isOpen)
        {
            // IsOpen is a public field and can be flipped at any time; the change applies to every
            // later Accepts call, including deferred FilterCollection enumerations not yet run.
            IsOpen = isOpen;
        }

        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// If <see cref="IsOpen"/> is true, this method will return true, and will return false otherwise.
        /// </remarks>
        public bool Accepts(T data)
        {
            // The data is ignored, so all items get the same answer.
            return IsOpen;
        }
    }
}
