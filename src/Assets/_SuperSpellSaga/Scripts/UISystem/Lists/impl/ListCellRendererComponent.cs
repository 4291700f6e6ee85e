using Assets._SuperSpellSaga.Scripts.UISystem.Lists.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    /// <summary>
    /// This class exists because we cannot have a MonoBehaviour using type parameters.
    /// Generic caller code can instead use this as type.
    /// </summary>
    public class ListCellRendererComponent : MonoBehaviour
    {
        /// <summary>
        /// The default bodies do nothing; subclasses override the steps they need.
        /// </summary>
        public virtual void UpdateRenderer() { }
        public virtual void InitializeRenderer() { }
        public virtual void ResetRenderer() { }
    }

    public class ListCellRenderer<T> : ListCellRendererComponent
    {
        /// <summary>
        /// The custom data to be rendered
        /// </summary>
        public T CellData { get; private set; }

        /// <summary>
        /// Data is stored first, then InitializeRenderer, then UpdateRenderer, so both can read
        /// CellData.
        /// </summary>
        public virtual void SetCellData(T data)
        {
            CellData = data;
            InitializeRenderer();
            UpdateRenderer();
        }
    }
}
