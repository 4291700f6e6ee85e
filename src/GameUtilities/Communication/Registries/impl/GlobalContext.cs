using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityUtilities.Communication.Signals.api;

namespace GameUtilities.Communication.Registries.impl
{
	public static class GlobalContext
	{
		/// <summary>
		/// Maps each context name to the binder that installed it, one entry per name.
		/// </summary>
		private static readonly Dictionary<string, ContextBinder> installedContexts;

		/// <summary>
		/// There is one models, services and signals registry for all contexts, so contexts that
		/// bind the same type share one slot.
		/// </summary>
		private static readonly Registry<IModel> models;

		private static readonly Registry<IService> services;

		private static readonly SignalRegistry signals;




		static GlobalContext()
		{
			installedContexts = new Dictionary<string, ContextBinder>();

			models = new Registry<IModel>();
			services = new Registry<IService>();
			signals = new SignalRegistry();
		}




		/// <summary>
		/// Returns the registry for models in the global context.
		/// </summary>
		public static IRegistry<IModel> Models
		{
			get
			{
				return models;
			}
		}

		/// <summary>
		/// Returns the registry for services in the global context.
		/// </summary>
		public static IRegistry<IService> Services
		{
			get
			{
				return services;
			}
		}

		/// <summary>
		/// Returns the registry for signals in the global context.
		/// </summary>
		public static IRegistry<IBaseSignal> Signals
		{
			get
			{
				return signals;
			}
		}

		/// <summary>
		/// Returns all contexts installed.
		/// </summary>
		public static IEnumerable<string> InstalledContexts
		{
			get
			{
				// This is a live view of the keys. Installing or uninstalling during enumeration
				// throws.
				return installedContexts.Keys;
			}
		}




		/// <summary>
		/// Checks whether the context identified by <paramref name="contextName"/> has been installed.
		/// </summary>
		/// <param name="contextName">The name of the context to check for.</param>
		/// <returns><c>true</c> if context has been installed, <c>false</c> otherwise.</returns>
		public static bool IsContextInstalled(string contextName)
		{
			// A null name throws ArgumentNullException from the dictionary.
			return installedContexts.ContainsKey(contextName);
		}

		/// <summary>
		/// Returns the binder used to bind the context identified by <paramref name="contextName"/>.
		/// </summary>
		/// <param name="contextName">The name of the context to get the binder for.</param>
		/// <returns>
		/// The <see cref="IBinder"/> used to bind the context identified by <paramref name="contextName"/>
		/// if the context was installed, <c>null</c> otherwise.
		/// </returns>
		/// <seealso cref="IsContextInstalled"/>
		public static IBinder GetContextBinder(string contextName)
		{
			ContextBinder binder = null;
			installedContexts.TryGetValue(contextName, out binder);
			return binder;
		}

		/// <summary>
		/// Installs a new context.
		/// </summary>
		/// <param name="context">The context to install.</param>
		/// <returns><c>false</c> if context has already been installed, <c>true</c> otherwise.</returns>
		public static bool InstallContext(GameContext context)
		{
			// If the name is already installed, this returns false without binding anything.
			if (!installedContexts.ContainsKey(context.Name))
			{
				// Each context gets its own binder over the shared registries, so uninstalling
				// undoes only its bindings.
				var binder = new ContextBinder(models, services);
				context.InstallContext(binder);
				// The name is recorded after install returns, so the context is not yet listed
				// while its configs are being bound.
				installedContexts.Add(context.Name, binder);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Uninstalls an installed context.
		/// </summary>
		/// <param name="contextName">The unique context name to uninstall.</param>
		/// <returns><c>false</c> if context had not been installed, <c>true</c> otherwise.</returns>
		public static bool UninstallContext(string contextName)
		{
			ContextBinder binder;
			if (installedContexts.TryGetValue(contextName, out binder))
			{
				// Bindings are undone and disposed before the name is freed for reinstalling.
				binder.Unbind();
				installedContexts.Remove(contextName);
				return true;
			}
			return false;
		}



		/// <summary>
		/// Tries to find a model of the specified type.
		/// </summary>
		/// <typeparam name="T">The type to get a model of.</typeparam>
		/// <returns>The model of the specified type if a binding exists, <c>null</c> otherwise.</returns>
		public static T GetModel<T>() where T : IModel
		{
			// A missing binding logs a warning and returns null rather than throwing.
			return models.Get<T>();
		}

		/// <summary>
		/// Tries to find a service of the specified type.
		/// </summary>
		/// <typeparam name="T">The type to get a service of.</typeparam>
		/// <returns>The service of the specified type if a binding exists, <c>null</c> otherwise.</returns>
		public static T GetService<T>() where T : IService
		{
			// Behaves like GetModel: a warning and null when the type is unbound.
			return services.Get<T>();
		}

		/// <summary>
		/// Tries to find a signal of the specified type.
		/// </summary>
		/// <typeparam name="T">The type to get a signal of.</typeparam>
		/// <returns>The signal of the specified type if a binding exists, <c>null</c> otherwise.</returns>
		public static T GetSignal<T>() where T : IBaseSignal
		{
			return signals.Get<T>();
		}
	}
}
