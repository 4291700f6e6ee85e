using GameUtilities.Communication.Services.api;

namespace GameUtilities.Persistence.api
{
	/// <summary>
	/// Writes values kept on the device under string keys.
	/// </summary>
	public interface ILocalStorageWriter : IService
	{
		void SetInt(string key, int value);

		void SetFloat(string key, float value);

		void SetBool(string key, bool value);

		void SetString(string key, string value);

		void SetEnum<T>(string key, T value);

		void SetBytes(string key, byte[] bytes);
	}
}
