// Stand-in for the AWS SDK's identity-pool credentials: the identity service is not reachable in
// this build, so asking for an identity id answers on a later frame with an exception and no id.
namespace Amazon.CognitoIdentity
{
    using System;

    public class CognitoAWSCredentials
    {
        private readonly string identityPoolId;
        private readonly RegionEndpoint region;

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            this.identityPoolId = identityPoolId;
            this.region = region;
        }

        public void GetIdentityIdAsync(Action<AmazonCognitoIdentityResult<string>> callback)
        {
            var error = new InvalidOperationException(string.Format(
                "The identity service is not available in this build (pool {0}, region {1}).", identityPoolId, region));
            var result = new AmazonCognitoIdentityResult<string>(default(string), error);
            UnityEngine.StandIn.Host.RunNextFrame(() => callback(result));
        }
    }
}
