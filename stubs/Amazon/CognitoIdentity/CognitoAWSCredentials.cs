// Stand-in for the AWS SDK's identity-pool credentials: the pool hands out anonymous ids to guests,
// so asking for an identity id answers on a later frame with a new id (the region, a colon and a
// new GUID), as the pool does.
namespace Amazon.CognitoIdentity
{
    using System;

    public class CognitoAWSCredentials
    {
        private readonly RegionEndpoint region;

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            this.region = region;
        }

        public void GetIdentityIdAsync(Action<AmazonCognitoIdentityResult<string>> callback)
        {
            var result = new AmazonCognitoIdentityResult<string>(region + ":" + Guid.NewGuid(), null);
            UnityEngine.StandIn.Host.RunNextFrame(() => callback(result));
        }
    }
}
