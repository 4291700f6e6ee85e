using System;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
    /// <summary>
    /// Pool base class that represents a pool of a specific type.
    /// </summary>
    /// <typeparam name="TObjectType">The pool´s base type.</typeparam>
    public class SimplePool<TObjectType> : AObjectPool<TObjectType> where TObjectType : new()
    {
        public SimplePool(int capacity) : base(capacity)
        {
        }

        protected override TObjectType CreateInstance()
        {
            // Uses the parameterless constructor required by the new() constraint.
            return Activator.CreateInstance<TObjectType>();
        }
    }
}
