using System;
using System.Collections.Generic;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Exceptions;
using GameUtilities.Communication.Registries.api;

namespace GameUtilities.Communication.Configs.impl
{
	/// <summary>
	/// A single context that can be installed using <see cref="Registries.impl.GlobalContext"/>.
	/// </summary>
	public class GameContext : IGameContext
	{
		/// <summary>
		/// The unique name of the context.
		/// </summary>
		public readonly string Name;

		/// <summary>
		/// Config entries of the context.
		/// </summary>
		private readonly List<IConfigEntry> configs;




		/// <summary>
		/// Creates a new context using <paramref name="configs"/>.
		/// </summary>
		/// <param name="uniqueContextName">The unique name of this context.</param>
		public GameContext(string uniqueContextName, params IConfigEntry[] configs)
			: this(uniqueContextName)
		{
			// This chains to the name constructor first, so the name is checked before any config
			// is added.
			Configure(configs);
		}

		/// <summary>
		/// Creates a new context.
		/// </summary>
		/// <param name="uniqueContextName">The unique name of this context.</param>
		public GameContext(string uniqueContextName)
		{
			if (string.IsNullOrEmpty(uniqueContextName))
			{
				// Empty names are refused too, because the name is the install key in
				// GlobalContext.
				throw new ArgumentNullException("uniqueContextName", "The name of the context can not be null or empty!");
			}

			Name = uniqueContextName;
			configs = new List<IConfigEntry>();
		}




		/// <summary>
		/// Returns <c>true</c> if the context has been installed using
		/// <see cref="Registries.impl.GlobalContext"/>, <c>false</c> otherwise.
		/// </summary>
		public bool IsActive
		{
			// Only InstallContext assigns this, and only ever to true, so Configure keeps throwing
			// even after uninstall.
			get;
			private set;
		}




		/// <summary>
		/// Adds a collection of entries to the context  (<see cref="IGameContext.Configure"/>).
		/// </summary>
		/// <param name="newConfigs">The configs to add.</param>
		/// <exception cref="ContextAlreadyStartedException">
		/// Thrown if context has been started already using <see cref="Registries.impl.GlobalContext"/>.
		/// </exception>
		public void Configure(IEnumerable<IConfigEntry> newConfigs)
		{
			// Configuring is only possible before install. Afterwards every call throws.
			if (!IsActive)
			{
				configs.AddRange(newConfigs);
			}
			else
			{
				throw new ContextAlreadyStartedException(this);
			}
		}

		/// <summary>
		/// Adds an config entry to the context (<see cref="IGameContext.Configure"/>).
		/// </summary>
		/// <param name="newConfig">The config to add.</param>
		/// <exception cref="ContextAlreadyStartedException">
		/// Thrown if context has been started already using <see cref="Registries.impl.GlobalContext"/>.
		/// </exception>
		public void Configure(IConfigEntry newConfig)
		{
			if (!IsActive)
			{
				configs.Add(newConfig);
			}
			else
			{
				throw new ContextAlreadyStartedException(this);
			}
		}

		/// <summary>
		/// Applies all <see cref="configs"/> to the context.
		/// </summary>
		internal void InstallContext(IBinder binder)
		{
			// Default configs are bound first, then the ones added through Configure, each in
			// order.
			var configsToInstall = GetConfigs();
			foreach (var config in configsToInstall)
			{
				config.Bind(binder);
			}

			// This is set only after every config is bound, so a config that throws leaves the
			// context inactive and still configurable.
			IsActive = true;
			OnContextInstalled();
		}

		/// <summary>
		/// Called after <see cref="InstallContext"/>.
		/// </summary>
		protected virtual void OnContextInstalled()
		{
		}



		/// <summary>
		/// Allows to specify default configs.
		/// </summary>
		protected virtual IEnumerable<IConfigEntry> GetDefaultConfigs()
		{
			// The empty default adds nothing, so only configured entries get bound.
			return Assets.GameToolBox.GameUtilities.Pooling.impl.Array<IConfigEntry>.Empty;
		}

		/// <summary>
		/// Returns all configs to be bound by the context.
		/// </summary>
		/// <returns>All configs of this context.</returns>
		private IEnumerable<IConfigEntry> GetConfigs()
		{
			foreach (var defaultConfig in GetDefaultConfigs())
			{
				yield return defaultConfig;
			}
			foreach (var config in this.configs)
			{
				yield return config;
			}
		}
	}
}
