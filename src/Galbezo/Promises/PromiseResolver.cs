/*
 * Lets connection code settle untyped and typed RSG promises through the same IPromiseResolver
 * interface. The untyped resolver ignores any value given.
 */
using RSG;
using System;

namespace Galbezo.Promises
{
    internal class PromiseResolver : IPromiseResolver
    {
        private readonly Promise promise;
       
    
        public PromiseResolver()
        {
            this.promise = new Promise();
        }
        
        public PromiseResolver(Promise promise)
        {
            this.promise = promise;
        }

        /// <summary>
        /// The value is discarded because an untyped promise carries none.
        /// </summary>
        public void Resolve(object value = null)
        {
            this.promise.Resolve();
        }

     

        public void Reject(Exception ex)
        {
            this.promise.Reject(ex);
        }
    }
    
    /// <summary>
    /// Typed resolver: a null value resolves with the custom value given at construction,
    /// default(TPromise) unless one is passed.
    /// </summary>
    internal class PromiseResolver<TPromise> : IPromiseResolver
    {
        private readonly Promise<TPromise> promise;
        private readonly TPromise custom = default(TPromise);

        public PromiseResolver(TPromise custom = default(TPromise))
        {
            this.promise = new Promise<TPromise>();
            this.custom = custom;
        }

        public PromiseResolver(Promise<TPromise> promise, TPromise custom = default(TPromise))
        {
            this.promise = promise;
            this.custom = custom;
        }

        public void Resolve(object value = null)
        {
            // A deserializer that returns null still resolves the promise, with custom.
            if (value == null)
            {
                this.promise.Resolve(custom);
            }
            else
            {
                // A value of another type throws InvalidCastException here instead of resolving.
                this.promise.Resolve((TPromise) value);
            }
        }

        public void Reject(Exception ex)
        {
            this.promise.Reject(ex);
        }
    }
}
