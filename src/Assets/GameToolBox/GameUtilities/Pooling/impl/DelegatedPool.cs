using System;
using UnityUtilities.Extensions;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
    /// <summary>
    /// A generic implementation of AObjectPool that allows the creator to define the object creation functionality via delegate.
    /// </summary>
    public class DelegatedPool<T> : AObjectPool<T>
    {
        #region Delegates

        /// <summary>
        /// Function delegate for the creation of the instances contained by the pool.
        /// </summary>
        private readonly Func<T> creationDelegate;

        /// <summary>
        /// Action that is called just before an instance is returned to the caller.
        /// </summary>
        public Action<T> OnBeforeGetDelegate { get; set; }

        /// <summary>
        /// Action that is called just before an instance is pooled.
        /// </summary>
        public Action<T> OnBeforePoolDelegate { get; set; }

        /// <summary>
        /// Action that is called when an instance is being destructed.
        /// </summary>
        public Action<T> OnDisposeDelegate { get; set; }

        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new DelegatedPool with the specified creationDelegate function and defined pool capacity.
        /// </summary>
        /// <param name="creationDelegate">Delegate function used for the creation of instances.</param>
        /// <param name="capacity">Maximum quantity of instances that are kept available for reuse.</param>
        public DelegatedPool(Func<T> creationDelegate, int capacity)
            : base(capacity)
        {
            // A null delegate is rejected here rather than failing later, when the pool first
            // calls it to create an instance.
            if (creationDelegate == null)
                throw new ArgumentNullException("creationDelegate");

            this.creationDelegate = creationDelegate;
        }
        #endregion


        #region AObjectPool impl.

        protected override T CreateInstance()
        {
            return creationDelegate();
        }

        protected override void BeforeGet(T instance)
        {
            // Base handling runs first, so the caller's action sees the instance after the base
            // class has prepared it.
            base.BeforeGet(instance);
            OnBeforeGetDelegate.TryInvoke(instance);
        }

        protected override void BeforePool(T instance)
        {
            // Same order as on get: base handling first, then the caller's action.
            base.BeforePool(instance);
            OnBeforePoolDelegate.TryInvoke(instance);
        }

        protected override void DisposeInstance(T instance)
        {
            // The caller's dispose action runs before the base teardown, the reverse of the get
            // and pool hooks, so it still sees the instance before the base class disposes it.
            OnDisposeDelegate.TryInvoke(instance);
            base.DisposeInstance(instance);
        }
        #endregion
    }
}
