using System;
using System.Collections.Generic;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Services.api;

namespace GameUtilities.Communication.Registries.impl
{
    /// <summary>
    /// Binder implementation that provides separate contexts while using static global registries.
    /// </summary>
    public class ContextBinder : IBinder
    {
        private readonly Registry<IModel> modelRegistry;

        private readonly Registry<IService> serviceRegistry;

        /// <summary>
        /// Holds the types this binder bound, so Unbind removes only these from the shared
        /// registries.
        /// </summary>
        private readonly HashSet<Type> modelBindings;

        private readonly HashSet<Type> serviceBindings;

        private readonly SignalBinder signalBinder;




        /// <summary>
        /// The registries are passed in and may be shared with other binders.
        /// </summary>
        public ContextBinder(Registry<IModel> modelRegistry, Registry<IService> serviceRegistry)
        {
            this.modelRegistry = modelRegistry;
            this.serviceRegistry = serviceRegistry;

            this.modelBindings = new HashSet<Type>();
            this.serviceBindings = new HashSet<Type>();

            this.signalBinder = new SignalBinder();
        }



        /// <summary>
        /// Returns the signal binder used to connect signal instances to slots.
        /// </summary>
        public ISignalBinder SignalBinder
        {
            get
            {
                return this.signalBinder;
            }
        }



        /// <summary>
        /// Unbinds all bindings that have been made by the context binder.
        /// </summary>
        public void Unbind()
        {
            // Signal bindings are disposed first. Then models and services are unbound, and
            // disposed if they are disposable.
            this.signalBinder.DisposeBindings();

            foreach (var type in this.modelBindings)
            {
                this.modelRegistry.UnbindAndDispose(type);
            }

            foreach (var type in this.serviceBindings)
            {
                this.serviceRegistry.UnbindAndDispose(type);
            }

            // Clearing means a second Unbind leaves the registries untouched.
            this.modelBindings.Clear();
            this.serviceBindings.Clear();
        }



        void IBinder.BindModel<T>(T model)
        {
            // Recorded under typeof(T), the generic argument, not the runtime type. Registry.Bind
            // keys the same way. A type that another binder holds already is not recorded, so
            // Unbind leaves that binder's instance in place.
            if (!this.modelRegistry.HasBinding<T>())
            {
                this.modelBindings.Add(typeof(T));
            }
            this.modelRegistry.Bind(model);
        }

        void IBinder.BindService<T>(T service)
        {
            if (!this.serviceRegistry.HasBinding<T>())
            {
                this.serviceBindings.Add(typeof(T));
            }
            this.serviceRegistry.Bind(service);
        }
    }
}
