/*
 * Base behaviour for a renderer that displays one data item of type T through SetData.
 */
using UnityEngine;
using UnityUtilities.UI.api;

namespace UnityUtilities.UI.impl
{
    public abstract class ARendererComponent<T> : MonoBehaviour, IRenderer<T>
    {
        #region Methods

        public abstract void SetData(T data);

        #endregion
    }
}
