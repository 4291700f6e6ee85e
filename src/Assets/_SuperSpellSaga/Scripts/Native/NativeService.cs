using System;

using GameUtilities.Communication.Services.api;

using RSG;

using VoxelBusters.NativePlugins;

namespace Assets._SuperSpellSaga.Scripts.Native
{
	/// <summary>
	/// The device's own services: the game services account (game centre / play games) and the
	/// cloud key-value store that keeps the user id across installs.
	/// </summary>
	public class NativeService : IService
	{
		public GameServices GameServices
		{
			get { return NPBinding.GameServices; }
		}

		public CloudServices CloudServices
		{
			get { return NPBinding.CloudServices; }
		}

		/// <summary>
		/// Resolves once the cloud store has synchronised; rejects when it could not.
		/// </summary>
		public IPromise InitialiseCloudServices()
		{
			var promise = new Promise();
			Action<bool> onSynchronised = null;
			onSynchronised = success =>
			{
				CloudServices.KeyValueStoreDidSynchroniseEvent -= onSynchronised;
				if (success)
				{
					promise.Resolve();
				}
				else
				{
					promise.Reject(new Exception("The cloud store could not synchronise."));
				}
			};
			CloudServices.KeyValueStoreDidSynchroniseEvent += onSynchronised;

			CloudServices.Initialise();
			CloudServices.Synchronise();
			return promise;
		}

		/// <summary>
		/// Resolves when a user is signed in to the game services, so that its identifier and
		/// alias can be read; rejects otherwise.
		/// </summary>
		public IPromise LoginToGameServices()
		{
			if (string.IsNullOrEmpty(GameServices.LocalUser.Identifier))
			{
				return Promise.Rejected(new Exception("No user is signed in to the game services."));
			}
			return Promise.Resolved();
		}

		public string GetStoredString(string key)
		{
			return CloudServices.GetString(key);
		}

		public void StoreKey(string key, string value)
		{
			CloudServices.SetString(key, value);
		}

		public void RemoveStoredKey(string key)
		{
			CloudServices.SetString(key, null);
		}
	}
}
