using Amazon;
using Amazon.CognitoIdentity;

using GameUtilities.Communication.Services.api;

using RSG;

namespace Assets._SuperSpellSaga.Scripts.Native
{
	/// <summary>
	/// Asks the identity pool for a new user id. The promise always resolves; a failure is carried
	/// in the result's Exception.
	/// </summary>
	public class AmazonService : IService
	{
		private const string IDENTITY_POOL_ID = "<IDENTITY_POOL_ID>";

		public IPromise<AmazonCognitoIdentityResult<string>> RequestUserId()
		{
			var promise = new Promise<AmazonCognitoIdentityResult<string>>();
			var credentials = new CognitoAWSCredentials(IDENTITY_POOL_ID, RegionEndpoint.USEast1);
			credentials.GetIdentityIdAsync(result => promise.Resolve(result));
			return promise;
		}
	}
}
