/*
 * A debugging component that asks Amazon Cognito for an identity id. It stores the response, or
 * the exception message on failure, in the serialized Id field so the value shows in the
 * Inspector. Awake attaches the AWS Unity initializer to this GameObject. GetId is started from
 * the component's context menu.
 */
using Amazon;
using Amazon.CognitoIdentity;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Login
{
    public class AWSDebugger : MonoBehaviour
    {
        [SerializeField]
        string Id;

        public void Awake()
        {
            Amazon.UnityInitializer.AttachToGameObject(this.gameObject);
        }

        [ContextMenu("Get Id")]
        public void GetId()
        {
            CognitoAWSCredentials credential =
                new CognitoAWSCredentials("<IDENTITY_POOL_ID>", RegionEndpoint.USEast1);
            credential.GetIdentityIdAsync(result =>
            {
                if (result.Exception != null)
                {
                    Id = result.Exception.Message;
                }
                else
                {
                    Id = result.Response;
                }
            });
            
        }
    }
}
